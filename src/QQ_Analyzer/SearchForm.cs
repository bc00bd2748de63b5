/*
 * Dialog that takes the search input and where to search. Radio buttons choose between one word, a
 * file of search words and a regular expression. A tree lets the user pick the area to search.
 * Callers read the results back through SearchOptions and KeyAbstractionToSearchAgainst.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QQ_Analyzer
{
	internal sealed class SearchForm : System.Windows.Forms.Form
	{
		private const string installedIms="nodeInstalledIms";
		private const int searchFileSizeMax=10000;

        /// <summary>
        /// The area picked in treeSearch, returned by KeyAbstractionToSearchAgainst.
        /// </summary>
        private KeyAbstraction keyAbstractionToSearchAgainst;
        private KeyAbstraction topLevel;

        public KeyAbstraction KeyAbstractionToSearchAgainst
        {
            get
            {
                return keyAbstractionToSearchAgainst;
            }
        }

		private SearchOptions searchOptions;
		
		public SearchOptions SearchOptions
		{
			get { return searchOptions; }
			set 
            {
                searchOptions = value;
            }
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSearchOptions;
		private System.Windows.Forms.Button btSelectSearchWordsFile;
		private System.Windows.Forms.TextBox tbSearchFile;
		private System.Windows.Forms.RadioButton rbSearchFile;
		private System.Windows.Forms.TextBox tbTextToSearch;
		private System.Windows.Forms.RadioButton rbSearchWord;
		private System.Windows.Forms.TextBox tbSearchRegexp;
		private System.Windows.Forms.RadioButton rbSearchRegexp;
		private System.Windows.Forms.Label lblSearchArea;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.TreeView treeSearch;

		#region Ctor & Dtor...
		/// <param name="extractedProfiles">The profiles whose history is extracted, each an area to search.</param>
		public SearchForm(IEnumerable<Profile> extractedProfiles)
		{
			this.InitializeComponent();
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_SEARCH_FORM);

			this.topLevel = new TopLevel(TopLevelType.InstalledIms);
			TreeNode root = this.treeSearch.Nodes.Add(installedIms, "Installed IMs");
			root.Tag = this.topLevel;

			foreach (Profile profile in extractedProfiles)
			{
				root.Nodes.Add(string.Format("{0} {1}", profile.MessengerType, profile.Uin)).Tag = profile;
			}

			root.Expand();
			this.treeSearch.SelectedNode = root;
		}
		#endregion

		#region Event handlers...
		private void btSelectSearchWordsFile_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.tbSearchFile.Text = dialog.FileName;
					this.rbSearchFile.Checked = true;
				}
			}
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			SearchType searchType = this.rbSearchFile.Checked ? SearchType.File
				: (this.rbSearchRegexp.Checked ? SearchType.Regexp : SearchType.Word);
			string searchString = searchType == SearchType.File ? this.tbSearchFile.Text
				: (searchType == SearchType.Regexp ? this.tbSearchRegexp.Text : this.tbTextToSearch.Text);
			string error = SearchForm.CheckSearchString(searchType, searchString);

			if (error != null)
			{
				MessageBox.Show(this, error, this.Text);
				return;
			}

			this.keyAbstractionToSearchAgainst = this.treeSearch.SelectedNode != null
				? (KeyAbstraction)this.treeSearch.SelectedNode.Tag
				: this.topLevel;
			this.SearchOptions = new SearchOptions(searchType, searchString);
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region Inner logic...
		/// <summary>
		/// Tells what is wrong with the search input, or null: a words file is at most
		/// searchFileSizeMax bytes, an expression must parse.
		/// </summary>
		internal static string CheckSearchString(SearchType searchType, string searchString)
		{
			if (searchString.Trim().Length == 0)
			{
				return "Enter what to search for.";
			}

			if (searchType == SearchType.File && (!File.Exists(searchString) || new FileInfo(searchString).Length > searchFileSizeMax))
			{
				return string.Format("Choose an existing file of words of at most {0} bytes.", searchFileSizeMax);
			}

			if (searchType == SearchType.Regexp)
			{
				try
				{
					new Regex(searchString);
				}
				catch (ArgumentException ex)
				{
					return ex.Message;
				}
			}

			return null;
		}

		private void InitializeComponent()
		{
			this.gbSearchOptions = new GroupBox { Text = "Search for", Location = new Point(12, 12), Size = new Size(420, 110) };
			this.rbSearchWord = new RadioButton { Text = "Word:", Location = new Point(10, 20), AutoSize = true, Checked = true };
			this.tbTextToSearch = new TextBox { Location = new Point(160, 19), Width = 250 };
			this.rbSearchFile = new RadioButton { Text = "Words file:", Location = new Point(10, 50), AutoSize = true };
			this.tbSearchFile = new TextBox { Location = new Point(160, 49), Width = 204 };
			this.btSelectSearchWordsFile = new Button { Text = "...", Location = new Point(370, 48), Size = new Size(40, 23) };
			this.rbSearchRegexp = new RadioButton { Text = "Regular expression:", Location = new Point(10, 80), AutoSize = true };
			this.tbSearchRegexp = new TextBox { Location = new Point(160, 79), Width = 250 };
			this.lblSearchArea = new Label { Text = "Search in:", Location = new Point(12, 132), AutoSize = true };
			this.treeSearch = new TreeView { Location = new Point(12, 152), Size = new Size(420, 180), HideSelection = false };
			this.btOK = new Button { Text = "OK", Location = new Point(276, 345), Size = new Size(75, 23) };
			this.btCancel = new Button { Text = "Cancel", Location = new Point(357, 345), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

			this.gbSearchOptions.Controls.AddRange(new Control[] {
				this.rbSearchWord, this.tbTextToSearch, this.rbSearchFile, this.tbSearchFile,
				this.btSelectSearchWordsFile, this.rbSearchRegexp, this.tbSearchRegexp });
			this.Controls.AddRange(new Control[] {
				this.gbSearchOptions, this.lblSearchArea, this.treeSearch, this.btOK, this.btCancel });
			this.btSelectSearchWordsFile.Click += new EventHandler(this.btSelectSearchWordsFile_Click);
			this.btOK.Click += new EventHandler(this.btOK_Click);

			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new Size(444, 380);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Search messages";
		}
		#endregion
	}
}
