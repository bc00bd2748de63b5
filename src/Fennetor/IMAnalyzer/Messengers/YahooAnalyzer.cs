/*
 * Yahoo keeps a folder for each profile, Profiles\<profile>, under the messenger's folder, with
 * Archive\Messages\<contact>\*.dat files of messages that the native library reads. The default
 * locations are the messenger's folder under Program Files and its Windows 7 copy in VirtualStore.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Estimator of yahoo history.
    /// </summary>
    internal sealed class YahooAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of subdir that contains all profiles.
        /// </summary>
        private const string profileDirName = "Profiles";

        /// <summary>
        /// Name of subdir with history archive.
        /// </summary>
        private const string archiveDirName = "Archive";

        /// <summary>
        /// Name of subdir with message history.
        /// </summary>
        private const string messagesDirName = "Messages";

        /// <summary>
        /// File extension of Yahoo message base.
        /// </summary>
        private const string yahooHistoryFileExtension = "dat";

        /// <summary>
        /// Possible subfolders in Yahoo client profile folders.
        /// </summary>
        private readonly string[] yahooDirKnownKeys = new string[] { profileDirName, archiveDirName, messagesDirName };

        /// <summary>
        /// Ordinary yahoo profile values.
        /// </summary>
        private readonly string empiricOne = "Messenger_default_Archive";

        /// <summary>
        /// Yahoo profile at Windows 7.
        /// </summary>
        private readonly string empiricTwo = "Messenger_default";

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics = new List<string>();

        /// <summary>
        /// Initializes a new instance of the YahooAnalyzer class.
        /// </summary>
        public YahooAnalyzer()
        {
            string messengerDir = @"Yahoo!\Messenger";

            searchEmpirics.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), messengerDir));
            searchEmpirics.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"VirtualStore\Program Files\" + messengerDir));
        }

        /// <summary>
        /// Gets messenger type.
        /// </summary>
        public override MessengerType MessengerType
        {
            get { return MessengerType.Yahoo; }
        }

        /// <summary>
        /// Extracts history of a profile, one contact a folder of message files.
        /// </summary>
        /// <param name="profile">Yahoo profile.</param>
        /// <returns>History, or null if the profile has no messages folder.</returns>
        public override History GetHistory(Profile profile)
        {
            string profileDir = (string)profile.Config[profileDirName];

            if (!PathLooksLikeProfile(profileDir))
            {
                Logger.Instance().Warning(string.Format("Folder {0} holds no Yahoo history.", profileDir));

                return null;
            }

            History history = new History(profile.Uin);
            int extractorId = ExtractYahoo(profileDir, profile.Uin);
            bool sent;
            int time;
            string text;

            foreach (string contactDir in Directory.GetDirectories(Path.Combine(profileDir, Path.Combine(archiveDirName, messagesDirName))))
            {
                string contactName = Path.GetFileName(contactDir);
                Contact contact = new Contact(MessengerType, contactName, contactName, string.Empty, profile.Uin + "_" + contactName);

                foreach (string historyFile in Directory.GetFiles(contactDir, "*." + yahooHistoryFileExtension))
                {
                    if (OpenYahooHistoryFile(extractorId, historyFile))
                    {
                        while (GetNextYahooMessage(extractorId, out sent, out time, out text) && !HistoryEndReached(extractorId))
                        {
                            contact.Messages.Add(new Message(contactName, profile.Uin, sent, ConvertUnixTimeStampToDateTime(time), text, false));
                        }

                        FlushHistoryEndFlag(extractorId);
                    }
                }

                history.Contacts.Add(contact);
            }

            Logger.Instance().Info(string.Format("Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }

        /// <summary>
        /// Finds profiles in the default locations.
        /// </summary>
        /// <returns>Profiles found.</returns>
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            foreach (string location in searchEmpirics)
            {
                string profilesDir = Path.Combine(location, profileDirName);

                if (Directory.Exists(profilesDir))
                {
                    foreach (string profileDir in Directory.GetDirectories(profilesDir))
                    {
                        if (PathLooksLikeProfile(profileDir))
                        {
                            yield return CreateProfile(profileDirName, profileDir);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds profiles by their Archive\Messages folders.
        /// </summary>
        /// <param name="folderToSearch">Folder to search in.</param>
        /// <returns>Profiles found.</returns>
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string archiveDir in Directory.GetDirectories(folderToSearch, archiveDirName, SearchOption.AllDirectories))
            {
                string profileDir = Path.GetDirectoryName(archiveDir);

                if (PathLooksLikeProfile(profileDir))
                {
                    yield return new ImsSearchResult(CreateProfile(profileDirName, profileDir), yahooDirKnownKeys, new string[0]);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether a folder holds Archive\Messages.
        /// </summary>
        /// <param name="profilePath">Profile folder.</param>
        /// <returns>True if it does.</returns>
        public override bool PathLooksLikeProfile(string profilePath)
        {
            return Directory.Exists(Path.Combine(profilePath ?? string.Empty, Path.Combine(archiveDirName, messagesDirName)));
        }

        /// <summary>
        /// Returns true: a Yahoo profile is a folder.
        /// </summary>
        /// <returns>True.</returns>
        public override bool ProfileIsFolder()
        {
            return true;
        }

        /// <summary>
        /// Extracts history from old yahoo profile.
        /// </summary>
        /// <param name="profileDir">Directory where history is located.</param>
        /// <param name="profileName">Profile name.</param>
        /// <returns>True if success.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern int ExtractYahoo(string profileDir, string profileName);

        /// <summary>
        /// Opens message base file of old yahoo messenger.
        /// </summary>
        /// <param name="extractorId">Yahoo extractor instance identifier.</param>
        /// <param name="historyFilePath">Path to history file.</param>
        /// <returns>True if success.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool OpenYahooHistoryFile(int extractorId, string historyFilePath);

        /// <summary>
        /// Reads message from old yahoo history file, encoded with UTF-8.
        /// </summary>
        /// <param name="helperInstanceId">Yahoo extractor instance identifier.</param>
        /// <param name="sent">Flag normal returns if message is outcome.</param>
        /// <param name="time">Time message was sent.</param>
        /// <param name="text">Text of message.</param>
        /// <returns>True if message normal read.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool GetNextYahooMessage(
            int helperInstanceId,
            out bool sent,
            out int time,
            [MarshalAs(UnmanagedType.BStr)] out string text);

        /// <summary>
        /// Returns a value indicating whether end of history file has reached.
        /// </summary>
        /// <param name="extractorInstanceId">Yahoo extractor instance identifier.</param>
        /// <returns>True if end of history file has reached.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool HistoryEndReached(int extractorInstanceId);

        /// <summary>
        /// Resets history end flag.
        /// </summary>
        /// <param name="extractorInstanceId">Yahoo extractor instance identifier.</param>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern void FlushHistoryEndFlag(int extractorInstanceId);
    }
}
