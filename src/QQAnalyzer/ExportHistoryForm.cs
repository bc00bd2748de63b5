using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QQAnalyzer
{
	internal sealed partial class ExportHistoryForm : Form
	{
		#region Controls...
		private IContainer components;
		private Button btGo;
		private Button btCancel;
		private GroupBox gbTargetFormat;
		private RadioButton rbXml;
		private RadioButton rbHtml;
		private RadioButton rbText;
		private Label lblEncoding;
		private ComboBox comboEncoding;
		private GroupBox gbExportOptions;
		private RadioButton rbSeparateFiles;
		private RadioButton rbOneFile;
		private Button btSelectContacts;
		private Button btSelectTimePeriod;
		private TextBox tbTargetPath;
		private Label lblFolder;
		private Button btSelectTargetPath;
		private CheckBox cbOpenFileAfterGeneration;
		private RadioButton rbIcq5;
		private ComboBox cbSortingType;
		private Label lblSortingType;
		private RadioButton rbCsv;
		private Label lblAdjustTimeZone;
		private NumericUpDown updTimeAdjust;
		private Label lblTimeFormat;
		private ComboBox cbTimeFormat;
		private GroupBox gbTimeOptions;
		#endregion

		#region Fields...
		private List<KeyAbstraction> keyAbstractionsToGenerate = new List<KeyAbstraction>();
		private List<string> dateTimePatterns = new List<string>();
		private ExportHistoryOptions exportHistoryOptions = null;
		private TimePeriodOptions timePeriodOptions = null;
		private ChosenContactsOptions contactOptions = null;
		#endregion

		#region Properties...
		public ExportHistoryOptions ExportHistoryOptions
		{
			get 
			{ 
				return this.exportHistoryOptions; 
			}
		}
		#endregion
	}
}
