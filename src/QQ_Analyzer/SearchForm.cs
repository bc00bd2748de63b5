/*
 * Dialog that takes the search input and where to search. Radio buttons choose between one word, a
 * file of search words and a regular expression. A tree lets the user pick the area to search.
 * Callers read the results back through SearchOptions and KeyAbstractionToSearchAgainst.
 */
using System.ComponentModel;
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
                searchOptions = null;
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
	}
}
