/*
 * Dialog in which the user picks a messenger from a list and a profile folder, and which then
 * hands the chosen profile back to its caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QQAnalyzer
{
    internal sealed class OpenProfileForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button btCancel;
        private Button btOK;
        private Button btSelectFolder;
        private TextBox tbProfilePath;
        private Label label1;
        private ListView listMessengers;
        private Label label2;

        /// <summary>
        /// Nullable, so "no messenger chosen" stays distinct from every MessengerType value.
        /// </summary>
        private MessengerType? messengerType;
        
        private Form mainForm;

        /// <value>The selected profile.</value>
        public Profile SelectedProfile
        {
            get
            {
            	return this.profile;
            }
        }

        private Profile profile;

        public OpenProfileForm(Form mainForm)
        {
            this.InitializeComponent();
            HelpHelper.SetHelpTopic(this, HelpHelper.IDH_OPEN_PROFILE_FORM);
            this.mainForm = mainForm;

            foreach (MessengerType messenger in SupportedIms.Messengers)
            {
                this.listMessengers.Items.Add(new ListViewItem(messenger.ToString()) { Tag = messenger });
            }
        }

        private void listMessengers_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.messengerType = this.listMessengers.SelectedItems.Count > 0
                ? (MessengerType?)this.listMessengers.SelectedItems[0].Tag
                : null;
        }

        /// <summary>
        /// Lets the user pick the profile folder, or the profile file where the messenger keeps one.
        /// </summary>
        private void btSelectFolder_Click(object sender, EventArgs e)
        {
            if (this.messengerType == null)
            {
                MessageBox.Show(this, "Choose a messenger first.", this.Text);
                return;
            }

            global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(this.messengerType.Value);

            if (analyzer.ProfileIsFolder())
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.tbProfilePath.Text = dialog.SelectedPath;
                    }
                }
            }
            else
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = string.Format("*{0}|*{0}", analyzer.ProfileExtension());

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.tbProfilePath.Text = dialog.FileName;
                    }
                }
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.profile = this.OpenProfile();

            if (this.profile == null)
            {
                MessageBox.Show(this, "No profile of the chosen messenger was found at that path.", this.Text);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Takes the profile the messenger's analyzer finds at the chosen path, so that its own
        /// GetHistory can read it; null when the path doesn't look like a profile.
        /// </summary>
        private Profile OpenProfile()
        {
            if (this.messengerType == null)
            {
                return null;
            }

            global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(this.messengerType.Value);
            string path = this.tbProfilePath.Text;

            if (analyzer.PathLooksLikeProfile(path))
            {
                foreach (ImsSearchResult result in analyzer.SearchProfiles(analyzer.ProfileIsFolder() ? path : Path.GetDirectoryName(path)))
                {
                    return SearchImsTask.OfMessenger(result, this.messengerType.Value).Profile;
                }
            }

            return null;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "Messenger:", Location = new Point(12, 12), AutoSize = true };
            this.listMessengers = new ListView { Location = new Point(12, 32), Size = new Size(360, 150), View = View.List, MultiSelect = false, HideSelection = false };
            this.label2 = new Label { Text = "Profile folder or file:", Location = new Point(12, 192), AutoSize = true };
            this.tbProfilePath = new TextBox { Location = new Point(12, 212), Width = 314 };
            this.btSelectFolder = new Button { Text = "...", Location = new Point(332, 211), Size = new Size(40, 23) };
            this.btOK = new Button { Text = "OK", Location = new Point(216, 250), Size = new Size(75, 23) };
            this.btCancel = new Button { Text = "Cancel", Location = new Point(297, 250), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            this.Controls.AddRange(new Control[] {
                this.label1, this.listMessengers, this.label2, this.tbProfilePath, this.btSelectFolder, this.btOK, this.btCancel });
            this.listMessengers.SelectedIndexChanged += new EventHandler(this.listMessengers_SelectedIndexChanged);
            this.btSelectFolder.Click += new EventHandler(this.btSelectFolder_Click);
            this.btOK.Click += new EventHandler(this.btOK_Click);

            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(384, 285);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Open profile";
        }
    }
}
