namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Analyzer of Virtus history.
    /// </summary>
    /// <remarks>
    /// A profile is a userId of the history table of a Local Store\communicator_5_history.db in an application
    /// data folder named after virtus or ru.rambler. messageDate is a Unix time stamp in seconds, direction is 1
    /// for a message that the profile owner sent.
    /// </remarks>
    internal sealed class VirtusAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of virtus profiles subdir.
        /// </summary>
        private const string virtus = "virtus";

        /// <summary>
        /// Name of Virtus history database extension.
        /// </summary>
        private const string dbExtension = ".db";

        /// <summary>
        /// Virtus alias in some versions.
        /// </summary>
        private const string ramblerString = "ru.rambler";

        /// <summary>
        /// Data subfolder contained Virtus database.
        /// </summary>
        private const string localStore = "Local Store";

        /// <summary>
        /// History database filename.
        /// </summary>
        private const string history = "communicator_5_history.db";

        /// <summary>
        /// History table common column.
        /// </summary>
        private const string id = "id";

        /// <summary>
        /// History table column.
        /// </summary>
        private const string userId = "userId";

        /// <summary>
        /// History table contact id column.
        /// </summary>
        private const string contactId = "contactId";

        /// <summary>
        /// History table sender full name column.
        /// </summary>
        private const string senderFullName = "senderFullName";

        /// <summary>
        /// History table message column.
        /// </summary>
        private const string message = "message";

        /// <summary>
        /// History table messageForSearch column.
        /// </summary>
        private const string messageForSearch = "messageForSearch";

        /// <summary>
        /// History table messageDate column.
        /// </summary>
        private const string messageDate = "messageDate";

        /// <summary>
        /// History table direction column.
        /// </summary>
        private const string direction = "direction";

        /// <summary>
        /// History table name.
        /// </summary>
        private const string historyTableName = "history";

        /// <summary>
        /// SQLite database connection string.
        /// </summary>
        private const string dbSignature = "Data Source={0};New=False;Version=3";

        /// <summary>
        /// Default Virtus profile name.
        /// </summary>
        private const string defaultProfileName = "virtus1";

        /// <summary>
        /// Parameterized SQL statement to select history.
        /// </summary>
        private readonly string selectMessages;

        /// <summary>
        /// Parameterized Sql statement to select messages count of individual profile.
        /// </summary>
        private readonly string selectMessagesCount;

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics;

        /// <summary>
        /// Known profile dir subdir.
        /// </summary>
        private static readonly string empiricOne;

        /// <summary>
        /// Initializes static members of the VirtusAnalyzer class.
        /// </summary>
        static VirtusAnalyzer()
        {
            empiricOne = Path.Combine(localStore, history);
        }

        /// <summary>
        /// Initializes a new instance of the VirtusAnalyzer class.
        /// </summary>
        public VirtusAnalyzer()
        {
            selectMessages = string.Format(
                "SELECT {0}, {1}, {2}, {3}, {4} FROM {5} WHERE {6} = @uin ORDER BY {7}",
                contactId, senderFullName, message, messageDate, direction, historyTableName, userId, id);
            selectMessagesCount = string.Format("SELECT COUNT(*) FROM {0} WHERE {1} = @uin", historyTableName, userId);
            searchEmpirics = new List<string>(new string[] { virtus, ramblerString });
        }

        /// <summary>
        /// Gets Virtus messenger type.
        /// </summary>
        public override MessengerType MessengerType
        {
            get { return MessengerType.Virtus; }
        }

        /// <summary>
        /// Reads the messages of the profile's userId.
        /// </summary>
        public override History GetHistory(Profile profile)
        {
            string databasePath = (string)profile.Config[history];

            if (!PathLooksLikeProfile(databasePath))
            {
                Logger.Instance().Warning(string.Format("Virtus database doesn't exist: {0}", databasePath));
                return null;
            }

            History result = new History(profile.Uin);
            string connectionString = string.Format(dbSignature, databasePath);
            long count = ReadDatabase(connectionString, selectMessagesCount, profile.Uin).Select(row => Convert.ToInt64(row[0])).First();

            foreach (IDataRecord row in ReadDatabase(connectionString, selectMessages, profile.Uin))
            {
                string contactUin = Convert.ToString(row[contactId]);
                bool sent = Convert.ToInt32(row[direction]) == 1;
                Contact contact = result.GetContactByUin(contactUin);

                if (contact == null)
                {
                    contact = new Contact(MessengerType, contactUin, contactUin, string.Empty, contactUin);
                    result.Contacts.Add(contact);
                }

                if (!sent)
                {
                    contact.NickName = Convert.ToString(row[senderFullName]);
                }

                contact.Messages.Add(new Message(
                    contactUin, profile.Uin, sent, ConvertUnixTimeStampToDateTime(Convert.ToInt64(row[messageDate])), Convert.ToString(row[message]), false));
                ReportProgress("Reading Virtus history", (int)(result.AllMessagesCount * 100 / count));
            }

            return result;
        }

        /// <summary>
        /// Finds profiles in Virtus databases of application data folder.
        /// </summary>
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(applicationData))
            {
                Logger.Instance().Warning(string.Format("Folder doesn't exist: {0}", applicationData));
                return Enumerable.Empty<Profile>();
            }

            return Directory.GetDirectories(applicationData)
                .Where(folder => searchEmpirics.Exists(empiric => Path.GetFileName(folder).Contains(empiric)))
                .SelectMany(folder => SearchProfiles(folder))
                .Select(found => found.Profile);
        }

        /// <summary>
        /// Finds profiles in Virtus databases of the folder and its subfolders.
        /// </summary>
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string databasePath in Directory.GetFiles(folderToSearch, history, SearchOption.AllDirectories))
            {
                foreach (IDataRecord row in ReadDatabase(string.Format(dbSignature, databasePath), string.Format("SELECT DISTINCT {0} FROM {1}", userId, historyTableName)))
                {
                    Profile profile = new Profile(MessengerType);
                    profile.Uin = Convert.ToString(row[0]);
                    profile.Config.Add(history, databasePath);

                    yield return new ImsSearchResult(profile, new string[] { empiricOne }, new string[0]);
                }
            }
        }

        /// <summary>
        /// Virtus profile is a database file.
        /// </summary>
        public override bool ProfileIsFolder()
        {
            return false;
        }

        /// <summary>
        /// Checks that the path is a database file.
        /// </summary>
        public override bool PathLooksLikeProfile(string profilePath)
        {
            return File.Exists(profilePath) && Path.GetExtension(profilePath) == dbExtension;
        }

        /// <summary>
        /// Gets Virtus database extension.
        /// </summary>
        public override string ProfileExtension()
        {
            return dbExtension;
        }
    }
}
