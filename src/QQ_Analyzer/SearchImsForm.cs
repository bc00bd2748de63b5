/*
 * Dialog for choosing where to look for messenger installs: one selected folder, or all drives of
 * the kinds ticked in the drive-type check boxes. It also lists the messengers to look for, with
 * buttons to select all or none. Callers read the chosen settings through SearchImsOptions.
 */
using System.ComponentModel;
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
	}
}
