namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    /// <summary>
    /// About form.
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// Licensee name.
        /// </summary>
        private string name;

        /// <summary>
        /// Type of license.
        /// </summary>
        private string licenceType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button btOK;

        /// <summary>
        /// Product name label.
        /// </summary>
        private Label lblProductName;

        /// <summary>
        /// Site link label.
        /// </summary>
        private LinkLabel linkLabel1;

        /// <summary>
        /// Copyright warning label.
        /// </summary>
        private Label lblCopyrightWarning;

        /// <summary>
        /// Copyright label.
        /// </summary>
        private Label lblCopyright;

        /// <summary>
        /// Registration information group.
        /// </summary>
        private GroupBox gbRegistration;

        /// <summary>
        /// License type label.
        /// </summary>
        private Label lblLicenseType;

        /// <summary>
        /// Registered to label.
        /// </summary>
        private Label lblRegisteredTo;

        /// <summary>
        /// Build number label.
        /// </summary>
        private Label lblBuildNumber;
    }
}
