namespace Fennetor.IMAnalyzer
{
    using System.Xml.Serialization;

    /// <summary>
    /// Objc container for saving/loading export history dialog arguments to/from disk.
    /// </summary>
    public sealed class ExportHistoryPersistentOptions
    {
        /// <summary>
        /// Contacts selection options.
        /// </summary>
        [XmlIgnore]
        public ChosenContactsOptions ChosenContactsOptions;

        /// <summary>
        /// Time period for history export.
        /// </summary>
        public TimePeriodPersistentOptions TimePeriodOptions;

        /// <summary>
        /// History target encoding.
        /// </summary>
        public int TargetEncoding = 0;

        /// <summary>
        /// History target format.
        /// </summary>
        public int TargetFormat = 0;

        /// <summary>
        /// Messages files number.
        /// </summary>
        public int HistoryGenerationType = 0;

        /// <summary>
        /// Target folder.
        /// </summary>
        public string TargetFolder;

        /// <summary>
        /// Open target folder after export.
        /// </summary>
        public bool OpenFileAfterGeneration;

        /// <summary>
        /// Sort messages by ference time.
        /// </summary>
        public bool SortAscending;

        /// <summary>
        /// Added hours counter.
        /// </summary>
        public int HoursToAdd = 0;

        /// <summary>
        /// Last used time format.
        /// </summary>
        public string TimeFormat;
    }
}
