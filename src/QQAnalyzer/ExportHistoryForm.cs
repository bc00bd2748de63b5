using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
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
		private Fennetor.IMAnalyzer.TimePeriodOptions timePeriodOptions = null;
		private ChosenContactsOptions contactOptions = null;

		/// <summary>
		/// Format buttons in the order of TargetFormat.
		/// </summary>
		private RadioButton[] formatButtons;
		#endregion

		#region Ctor & Dtor...
		/// <summary>
		/// Shows the options chosen last time.
		/// </summary>
		public ExportHistoryForm(IEnumerable<KeyAbstraction> keyAbstractionsToGenerate)
		{
			this.keyAbstractionsToGenerate.AddRange(keyAbstractionsToGenerate);
			this.dateTimePatterns.AddRange("GgFfs".SelectMany(format => CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(format)).Distinct());
			this.InitializeComponent();
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_EXPORT_HISTORY_FORM);

			ExportHistoryPersistentOptions options = LastOptionsStorage<ExportHistoryPersistentOptions>.Load() ?? new ExportHistoryPersistentOptions { SortAscending = true, OpenFileAfterGeneration = true };
			int encoding = Array.FindIndex(EncodingHelper.SupportedEncodings, pair => pair.Codepage == options.TargetEncoding);
			this.formatButtons[options.TargetFormat].Checked = true;
			this.comboEncoding.SelectedIndex = encoding >= 0 ? encoding : Array.FindIndex(EncodingHelper.SupportedEncodings, pair => pair.Codepage == EncodingHelper.DefaultEncoding.CodePage);
			this.rbSeparateFiles.Checked = options.HistoryGenerationType == (int)HistoryGenerationType.SeparateFiles;
			this.rbOneFile.Checked = !this.rbSeparateFiles.Checked;
			this.tbTargetPath.Text = options.TargetFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			this.cbOpenFileAfterGeneration.Checked = options.OpenFileAfterGeneration;
			this.cbSortingType.SelectedIndex = options.SortAscending ? 0 : 1;
			this.updTimeAdjust.Value = options.HoursToAdd;
			this.cbTimeFormat.Text = options.TimeFormat ?? this.dateTimePatterns[0];

			if (options.TimePeriodOptions != null)
			{
				this.timePeriodOptions = new Fennetor.IMAnalyzer.TimePeriodOptions((TimePeriod)options.TimePeriodOptions.TimePeriod, options.TimePeriodOptions.From, options.TimePeriodOptions.To);
			}
		}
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

		#region Inner logic...
		private void InitializeComponent()
		{
			this.gbTargetFormat = new GroupBox { Text = "Format", Bounds = new Rectangle(12, 8, 180, 150) };
			this.rbText = new RadioButton { Text = "Text", Bounds = new Rectangle(12, 20, 160, 22) };
			this.rbHtml = new RadioButton { Text = "HTML", Bounds = new Rectangle(12, 45, 160, 22) };
			this.rbXml = new RadioButton { Text = "XML", Bounds = new Rectangle(12, 70, 160, 22) };
			this.rbCsv = new RadioButton { Text = "CSV", Bounds = new Rectangle(12, 95, 160, 22) };
			this.rbIcq5 = new RadioButton { Text = "ICQ 5 history XML", Bounds = new Rectangle(12, 120, 160, 22) };
			this.gbExportOptions = new GroupBox { Text = "Files", Bounds = new Rectangle(200, 8, 290, 150) };
			this.rbOneFile = new RadioButton { Text = "One file", Bounds = new Rectangle(12, 20, 270, 22) };
			this.rbSeparateFiles = new RadioButton { Text = "A file per contact", Bounds = new Rectangle(12, 45, 270, 22) };
			this.lblEncoding = new Label { Text = "Encoding", Bounds = new Rectangle(12, 78, 70, 20) };
			this.comboEncoding = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(85, 75, 195, 22) };
			this.cbOpenFileAfterGeneration = new CheckBox { Text = "Open the file when it is written", Bounds = new Rectangle(12, 110, 270, 22) };
			this.gbTimeOptions = new GroupBox { Text = "Messages", Bounds = new Rectangle(12, 165, 478, 110) };
			this.lblSortingType = new Label { Text = "Order", Bounds = new Rectangle(12, 23, 110, 20) };
			this.cbSortingType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(125, 20, 180, 22) };
			this.lblAdjustTimeZone = new Label { Text = "Hours to add", Bounds = new Rectangle(12, 51, 110, 20) };
			this.updTimeAdjust = new NumericUpDown { Minimum = -24, Maximum = 24, Bounds = new Rectangle(125, 48, 60, 22) };
			this.lblTimeFormat = new Label { Text = "Time format", Bounds = new Rectangle(12, 79, 110, 20) };
			this.cbTimeFormat = new ComboBox { Bounds = new Rectangle(125, 76, 340, 22) };
			this.lblFolder = new Label { Text = "Folder", Bounds = new Rectangle(12, 288, 60, 20) };
			this.tbTargetPath = new TextBox { Bounds = new Rectangle(75, 285, 380, 22) };
			this.btSelectTargetPath = new Button { Text = "...", Bounds = new Rectangle(460, 284, 30, 24) };
			this.btSelectContacts = new Button { Text = "Contacts...", Bounds = new Rectangle(12, 320, 110, 25) };
			this.btSelectTimePeriod = new Button { Text = "Time period...", Bounds = new Rectangle(128, 320, 110, 25) };
			this.btGo = new Button { Text = "Go", Bounds = new Rectangle(334, 320, 75, 25) };
			this.btCancel = new Button { Text = "Cancel", Bounds = new Rectangle(415, 320, 75, 25), DialogResult = DialogResult.Cancel };
			this.formatButtons = new RadioButton[] { this.rbText, this.rbHtml, this.rbXml, this.rbCsv, this.rbIcq5 };
			this.comboEncoding.Items.AddRange(EncodingHelper.SupportedEncodings.Select(pair => (object)pair.Name).ToArray());
			this.cbSortingType.Items.AddRange(new object[] { "Oldest first", "Newest first" });
			this.cbTimeFormat.Items.AddRange(this.dateTimePatterns.ToArray());
			this.btSelectTargetPath.Click += new EventHandler(this.btSelectTargetPath_Click);
			this.btSelectContacts.Click += new EventHandler(this.btSelectContacts_Click);
			this.btSelectTimePeriod.Click += new EventHandler(this.btSelectTimePeriod_Click);
			this.btGo.Click += new EventHandler(this.btGo_Click);

			this.gbTargetFormat.Controls.AddRange(this.formatButtons);
			this.gbExportOptions.Controls.AddRange(new Control[] { this.rbOneFile, this.rbSeparateFiles, this.lblEncoding, this.comboEncoding, this.cbOpenFileAfterGeneration });
			this.gbTimeOptions.Controls.AddRange(new Control[] { this.lblSortingType, this.cbSortingType, this.lblAdjustTimeZone, this.updTimeAdjust, this.lblTimeFormat, this.cbTimeFormat });
			this.Controls.AddRange(new Control[] { this.gbTargetFormat, this.gbExportOptions, this.gbTimeOptions, this.lblFolder, this.tbTargetPath, this.btSelectTargetPath, this.btSelectContacts, this.btSelectTimePeriod, this.btGo, this.btCancel });
			this.Text = "Export history";
			this.ClientSize = new Size(502, 357);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = this.btGo;
			this.CancelButton = this.btCancel;
		}

		private void btSelectTargetPath_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.SelectedPath = this.tbTargetPath.Text;

				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.tbTargetPath.Text = dialog.SelectedPath;
				}
			}
		}

		private void btSelectContacts_Click(object sender, EventArgs e)
		{
			using (ChooseContactsForm form = new ChooseContactsForm(this.keyAbstractionsToGenerate, this.contactOptions))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.contactOptions = form.ChosenContactsOptions;
				}
			}
		}

		private void btSelectTimePeriod_Click(object sender, EventArgs e)
		{
			using (SelectTimePeriodForm form = new SelectTimePeriodForm(this.timePeriodOptions))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.timePeriodOptions = form.TimePeriodOptions;
				}
			}
		}

		/// <summary>
		/// Saves the choices for the next time and closes the form with the options to export with.
		/// </summary>
		private void btGo_Click(object sender, EventArgs e)
		{
			ExportHistoryPersistentOptions options = new ExportHistoryPersistentOptions();
			options.TargetFormat = Array.FindIndex(this.formatButtons, button => button.Checked);
			options.TargetEncoding = EncodingHelper.SupportedEncodings[this.comboEncoding.SelectedIndex].Codepage;
			options.HistoryGenerationType = (int)(this.rbSeparateFiles.Checked ? HistoryGenerationType.SeparateFiles : HistoryGenerationType.SingleFile);
			options.TargetFolder = this.tbTargetPath.Text;
			options.OpenFileAfterGeneration = this.cbOpenFileAfterGeneration.Checked;
			options.SortAscending = this.cbSortingType.SelectedIndex == 0;
			options.HoursToAdd = (int)this.updTimeAdjust.Value;
			options.TimeFormat = this.cbTimeFormat.Text;

			if (this.timePeriodOptions != null)
			{
				options.TimePeriodOptions = new TimePeriodPersistentOptions { TimePeriod = (int)this.timePeriodOptions.TimePeriod, From = this.timePeriodOptions.From, To = this.timePeriodOptions.To };
			}

			LastOptionsStorage<ExportHistoryPersistentOptions>.Save(options);
			this.exportHistoryOptions = new ExportHistoryOptions(this.timePeriodOptions, this.contactOptions, Encoding.GetEncoding(options.TargetEncoding), (TargetFormat)options.TargetFormat, (HistoryGenerationType)options.HistoryGenerationType, options.TargetFolder, options.OpenFileAfterGeneration, options.SortAscending, options.HoursToAdd, options.TimeFormat);
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
