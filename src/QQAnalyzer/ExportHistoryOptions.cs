using System.Text;

namespace QQAnalyzer
{
	/// <summary>
	/// Represents "Export History" form options.
	/// </summary>
	public sealed class ExportHistoryOptions
	{
		private Fennetor.IMAnalyzer.TimePeriodOptions timePeriodOptions = null;
		private ChosenContactsOptions chosenContactsOptions = null;
		private Encoding targetEncoding = null;
		private TargetFormat targetFormat = TargetFormat.Xml;
		private HistoryGenerationType historyGenerationType = HistoryGenerationType.SingleFile;
		private string targetFolder = null;
		private bool openFileAfterGeneration = true;
		private bool sortAscending = true;
		private int hoursToAdd = 0;
		private string timeFormat = string.Empty;

		internal ExportHistoryOptions(ExportHistoryForm exportHistoryForm)
		{
			this.timePeriodOptions = exportHistoryForm.ExportHistoryOptions.TimePeriodOptions;
			this.chosenContactsOptions = exportHistoryForm.ExportHistoryOptions.ChosenContactsOptions;
			this.targetEncoding = exportHistoryForm.ExportHistoryOptions.targetEncoding;
			this.targetFormat = exportHistoryForm.ExportHistoryOptions.TargetFormat;
			this.historyGenerationType = exportHistoryForm.ExportHistoryOptions.HistoryGenerationType;
			this.targetFolder = exportHistoryForm.ExportHistoryOptions.TargetFolder;
			this.openFileAfterGeneration = exportHistoryForm.ExportHistoryOptions.OpenFileAfterGeneration;
			this.sortAscending = exportHistoryForm.ExportHistoryOptions.sortAscending;
			this.hoursToAdd = exportHistoryForm.ExportHistoryOptions.hoursToAdd;
			this.timeFormat = exportHistoryForm.ExportHistoryOptions.timeFormat;
		} 

		internal ExportHistoryOptions(Fennetor.IMAnalyzer.TimePeriodOptions timePeriodOptions, ChosenContactsOptions chosenContactsOptions, Encoding targetEncoding, TargetFormat targetFormat, HistoryGenerationType historyGenerationType, string targetFolder, bool openFileAfterGeneration, bool sortAscending, int hoursToAdd, string timeFormat)
		{
			this.timePeriodOptions = timePeriodOptions;
			this.chosenContactsOptions = chosenContactsOptions;
			this.targetEncoding = targetEncoding;
			this.targetFormat = targetFormat;
			this.historyGenerationType = historyGenerationType;
			this.targetFolder = targetFolder;
			this.openFileAfterGeneration = openFileAfterGeneration;
			this.sortAscending = sortAscending;
			this.hoursToAdd = hoursToAdd;
			this.timeFormat = timeFormat;
		}

		#region Properties...
		public ChosenContactsOptions ChosenContactsOptions
		{
			get { return this.chosenContactsOptions; }
		}

		public Fennetor.IMAnalyzer.TimePeriodOptions TimePeriodOptions
		{
			get { return this.timePeriodOptions; }
			set { this.timePeriodOptions = value; }
		}

		public Encoding TargetEncoding
		{
			get { return this.targetEncoding; }
		}

		public TargetFormat TargetFormat
		{
			get { return this.targetFormat; }
		}

		public HistoryGenerationType HistoryGenerationType
		{
			get { return this.historyGenerationType; }
		}

		public string TargetFolder
		{
			get { return this.targetFolder; }
		}

		public bool OpenFileAfterGeneration
		{
			get { return this.openFileAfterGeneration; }
		}

		public bool SortAscending
		{
			get { return this.sortAscending; }
		}

		public int HoursToAdd
		{
			get { return this.hoursToAdd; }
		}

		public string TimeFormat
		{
			get { return this.timeFormat; }
		}
		#endregion
	}
}
