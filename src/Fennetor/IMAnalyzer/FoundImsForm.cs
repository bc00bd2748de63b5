namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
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

        /// <summary>
        /// Initializes a new instance of the FoundImsForm class, all found profiles chosen.
        /// </summary>
        /// <param name="imsSearchResultList">Profiles found.</param>
        /// <param name="logFile">Search log file.</param>
        public FoundImsForm(IList<ImsSearchResult> imsSearchResultList, string logFile)
        {
            InitializeComponent();
            HelpHelper.SetHelpTopic(this, HelpHelper.IDH_FOUND_IMS_FORM);
            this.imsSearchResultList = imsSearchResultList;
            this.logFile = logFile;
            ProfilesToAdd = new List<Profile>();

            foreach (ImsSearchResult result in imsSearchResultList)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    result.Profile.MessengerType.ToString(),
                    result.Profile.Uin,
                    string.Join("; ", result.EmpiricsUsed),
                    string.Join("; ", result.Warnings)
                });
                item.Tag = result;
                item.Checked = true;
                listProfiles.Items.Add(item);
            }
        }

        /// <summary>
        /// Shows where the selected profile was found and its warnings.
        /// </summary>
        private void ListProfilesSelectedIndexChanged(object sender, EventArgs e)
        {
            tbEmpirics.Lines = listProfiles.SelectedItems.Cast<ListViewItem>()
                .SelectMany(item => ((ImsSearchResult)item.Tag).EmpiricsUsed.Concat(((ImsSearchResult)item.Tag).Warnings))
                .ToArray();
        }

        /// <summary>
        /// Checks all profiles, or none.
        /// </summary>
        private void BtSelectAllOrNoneClick(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listProfiles.Items)
            {
                item.Checked = sender == btSelectAll;
            }
        }

        /// <summary>
        /// Opens the search log.
        /// </summary>
        private void BtViewSearchLogClick(object sender, EventArgs e)
        {
            ShellHelper.Open(this, logFile, logFile);
        }

        /// <summary>
        /// Gives the checked profiles to add.
        /// </summary>
        private void BtOKClick(object sender, EventArgs e)
        {
            ProfilesToAdd.Clear();

            foreach (ListViewItem item in listProfiles.CheckedItems)
            {
                ProfilesToAdd.Add(((ImsSearchResult)item.Tag).Profile);
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Lays out the form's controls.
        /// </summary>
        private void InitializeComponent()
        {
            lblChooseProfiles = new Label { Text = "Choose the profiles to add under Found IMs:", Location = new Point(12, 12), AutoSize = true };
            listProfiles = new ListView { Location = new Point(12, 32), Size = new Size(560, 200), View = View.Details, CheckBoxes = true, FullRowSelect = true, MultiSelect = false };
            listProfiles.Columns.Add("Messenger", 90);
            listProfiles.Columns.Add("Profile", 140);
            listProfiles.Columns.Add("Found in", 220);
            listProfiles.Columns.Add("Warnings", 100);
            btSelectAll = new Button { Text = "Select all", Location = new Point(12, 238), Size = new Size(88, 23) };
            btSelectNone = new Button { Text = "Select none", Location = new Point(106, 238), Size = new Size(88, 23) };
            btViewSearchLog = new Button { Text = "View search log", Location = new Point(462, 238), Size = new Size(110, 23) };
            lblEmpirics = new Label { Text = "Where the selected profile was found:", Location = new Point(12, 272), AutoSize = true };
            tbEmpirics = new TextBox { Location = new Point(12, 292), Size = new Size(560, 80), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            btOK = new Button { Text = "OK", Location = new Point(416, 385), Size = new Size(75, 23) };
            brCancel = new Button { Text = "Cancel", Location = new Point(497, 385), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            Controls.AddRange(new Control[]
            {
                lblChooseProfiles, listProfiles, btSelectAll, btSelectNone, btViewSearchLog, lblEmpirics, tbEmpirics, btOK, brCancel
            });
            listProfiles.SelectedIndexChanged += ListProfilesSelectedIndexChanged;
            btSelectAll.Click += BtSelectAllOrNoneClick;
            btSelectNone.Click += BtSelectAllOrNoneClick;
            btViewSearchLog.Click += BtViewSearchLogClick;
            btOK.Click += BtOKClick;

            AcceptButton = btOK;
            CancelButton = brCancel;
            ClientSize = new Size(584, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Found IMs";
        }
    }
}
