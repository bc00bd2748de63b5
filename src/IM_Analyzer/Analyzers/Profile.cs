using System.Collections;

namespace IM_Analyzer.Analyzers
{
    /// <summary>
    /// Profile of an instant messenger: its uin and the files and folders (Config) its analyzer reads.
    /// </summary>
    internal class Profile : KeyAbstraction
    {
        #region Fields

        public static string unknownUin = "Unknown";

        private readonly Hashtable config = new Hashtable();
        private readonly MessengerType messengerType;
        private string notFormattedUin;
        #endregion

        #region Constructors

        public Profile()
        {
        }

        public Profile(MessengerType messengerType)
        {
            this.messengerType = messengerType;
        }
        #endregion

        #region Properties

        public string Uin { get; set; }

        public string NotFormattedUin
        {
            get { return this.notFormattedUin ?? this.Uin; }
            set { this.notFormattedUin = value; }
        }

        /// <summary>
        /// Analyzer's settings of the profile; a missing key gives null.
        /// </summary>
        public Hashtable Config
        {
            get { return this.config; }
        }

        public override MessengerType MessengerType
        {
            get { return this.messengerType; }
        }

        public override KeyAbstractionType KeyAbstractionType
        {
            get { return KeyAbstractionType.Profile; }
        }

        public override string IconName
        {
            get { return this.messengerType.ToString(); }
        }
        #endregion
    }
}
