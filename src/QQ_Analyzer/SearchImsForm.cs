/*
 * Dialog for choosing where to look for messenger installs: one selected folder, or all drives of
 * the kinds ticked in the drive-type check boxes. It also lists the messengers to look for, with
 * buttons to select all or none. Callers read the chosen settings through SearchImsOptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QQ_Analyzer
{
	internal sealed class SearchImsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSearchOptions;
		private System.Windows.Forms.TextBox tbFolderPath;
		private System.Windows.Forms.RadioButton rbSelectedFolder;
		private System.Windows.Forms.RadioButton rbAllDrives;
		private System.Windows.Forms.Button btSelectFolder;
		private System.Windows.Forms.ListView listMessengers;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btSelectNone;
		private System.Windows.Forms.Button btSelectAll;
		private System.Windows.Forms.CheckBox cbNetworkDrives;
		private System.Windows.Forms.CheckBox cbRemovableDrives;
		private System.Windows.Forms.CheckBox cbHardDrives;
		private System.Windows.Forms.CheckBox cbCdRomDrives;

		private Messenger searchFor;
		private SearchImsOptions searchImsOptions;
		
		public SearchImsOptions SearchImsOptions
		{
			get { return searchImsOptions; }
		}

		#region Ctor & Dtor...
		public SearchImsForm()
		{
			this.InitializeComponent();
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_SEARCH_IMS_FORM);

			foreach (Messenger messenger in SupportedIms.Messengers)
			{
				this.listMessengers.Items.Add(new ListViewItem(messenger.ToString()) { Tag = messenger, Checked = true });
			}
		}
		#endregion

		#region Event handlers...
		private void btSelectFolder_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.tbFolderPath.Text = dialog.SelectedPath;
					this.rbSelectedFolder.Checked = true;
				}
			}
		}

		private void btSelectAllOrNone_Click(object sender, EventArgs e)
		{
			this.CheckMessengers(sender == this.btSelectAll);
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			SearchImsOptions options = new SearchImsOptions();
			options.SearchImsOptionsType = this.rbAllDrives.Checked ? SearchImsOptionsType.AllLogicalDrives : SearchImsOptionsType.SelectedFolder;
			options.SelectedFolder = this.tbFolderPath.Text;
			options.ImTypesToSearch = new List<MessengerType>();
			options.SearchHardDrives = this.cbHardDrives.Checked;
			options.SearchRemovableDrives = this.cbRemovableDrives.Checked;
			options.SearchNetworkDrives = this.cbNetworkDrives.Checked;
			options.SearchCdRomDrives = this.cbCdRomDrives.Checked;

			foreach (ListViewItem item in this.listMessengers.Items)
			{
				if (item.Checked)
				{
					options.ImTypesToSearch.Add((Messenger)item.Tag);
				}
			}

			if (options.ImTypesToSearch.Count == 0 || (this.rbSelectedFolder.Checked && !Directory.Exists(options.SelectedFolder)))
			{
				MessageBox.Show(this, "Choose the messengers to look for and an existing folder.", this.Text);
				return;
			}

			this.searchImsOptions = options;
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region Inner logic...
		private void CheckMessengers(bool check)
		{
			foreach (ListViewItem item in this.listMessengers.Items)
			{
				item.Checked = check;
			}
		}

		private void InitializeComponent()
		{
			this.gbSearchOptions = new GroupBox { Text = "Where to search", Location = new Point(12, 12), Size = new Size(396, 130) };
			this.rbSelectedFolder = new RadioButton { Text = "Selected folder:", Location = new Point(10, 20), AutoSize = true, Checked = true };
			this.tbFolderPath = new TextBox { Location = new Point(130, 19), Width = 210 };
			this.btSelectFolder = new Button { Text = "...", Location = new Point(346, 18), Size = new Size(40, 23) };
			this.rbAllDrives = new RadioButton { Text = "All drives:", Location = new Point(10, 50), AutoSize = true };
			this.cbHardDrives = new CheckBox { Text = "Hard drives", Location = new Point(30, 75), AutoSize = true, Checked = true };
			this.cbRemovableDrives = new CheckBox { Text = "Removable drives", Location = new Point(190, 75), AutoSize = true };
			this.cbNetworkDrives = new CheckBox { Text = "Network drives", Location = new Point(30, 100), AutoSize = true };
			this.cbCdRomDrives = new CheckBox { Text = "CD-ROM drives", Location = new Point(190, 100), AutoSize = true };
			this.label1 = new Label { Text = "Messengers to look for:", Location = new Point(12, 152), AutoSize = true };
			this.listMessengers = new ListView { Location = new Point(12, 172), Size = new Size(300, 180), View = View.List, CheckBoxes = true };
			this.btSelectAll = new Button { Text = "Select all", Location = new Point(320, 172), Size = new Size(88, 23) };
			this.btSelectNone = new Button { Text = "Select none", Location = new Point(320, 202), Size = new Size(88, 23) };
			this.btOK = new Button { Text = "OK", Location = new Point(252, 365), Size = new Size(75, 23) };
			this.btCancel = new Button { Text = "Cancel", Location = new Point(333, 365), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

			this.gbSearchOptions.Controls.AddRange(new Control[] {
				this.rbSelectedFolder, this.tbFolderPath, this.btSelectFolder, this.rbAllDrives,
				this.cbHardDrives, this.cbRemovableDrives, this.cbNetworkDrives, this.cbCdRomDrives });
			this.Controls.AddRange(new Control[] {
				this.gbSearchOptions, this.label1, this.listMessengers, this.btSelectAll, this.btSelectNone, this.btOK, this.btCancel });
			this.btSelectFolder.Click += new EventHandler(this.btSelectFolder_Click);
			this.btSelectAll.Click += new EventHandler(this.btSelectAllOrNone_Click);
			this.btSelectNone.Click += new EventHandler(this.btSelectAllOrNone_Click);
			this.btOK.Click += new EventHandler(this.btOK_Click);

			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new Size(420, 400);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Search IMs";
		}
		#endregion
	}
}
