namespace Fennetor.IMAnalyzer
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Searched for new ims accounts form.
    /// </summary>
    internal class FoundImsForm : Form
    {
        /// <summary>
        /// Gets search result.
        /// </summary>
        private IList<ImsSearchResult> imsSearchResultList;

        /// <summary>
        /// Profiles chosen by user.
        /// </summary>
        public readonly IList<Profile> ProfilesToAdd;

        /// <summary>
        /// Search log file.
        /// </summary>
        private string logFile;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Cancel button.
        /// </summary>
        private Button brCancel;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button btOK;

        /// <summary>
        /// Choose profiles label.
        /// </summary>
        private Label lblChooseProfiles;

        /// <summary>
        /// List of found profiles.
        /// </summary>
        private ListView listProfiles;

        /// <summary>
        /// Searched locations label.
        /// </summary>
        private Label lblEmpirics;

        /// <summary>
        /// Searched locations text.
        /// </summary>
        private TextBox tbEmpirics;

        /// <summary>
        /// Select none button.
        /// </summary>
        private Button btSelectNone;

        /// <summary>
        /// Select all button.
        /// </summary>
        private Button btSelectAll;

        /// <summary>
        /// View search log button.
        /// </summary>
        private Button btViewSearchLog;
    }
}
