namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.XPath;
    using Microsoft.Win32;

    /// <summary>
    /// Analyzer of trillian history.
    /// </summary>
    /// <remarks>
    /// The users folder lies under application data and under the install folder (the folder of the
    /// uninstall command); in it, "default" and each folder with a hexadecimal name is a profile folder.
    /// Each protocol of a profile folder with a logs\PROTOCOL\Query folder is a profile, named by the
    /// name= line of its .ini file in the profile folder. Each Query\*.xml file is the history with the
    /// contact that names it: message elements whose time is in seconds since 1970 (UTC). Buddies.xml
    /// in the profile folder gives each buddy's id in its name attribute and its nick as its text.
    /// </remarks>
    internal sealed class TrillianAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of subdir with Trillian client binaries.
        /// </summary>
        private const string uninstallKeyBranch = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Trillian";

        /// <summary>
        /// Name of Trillian uninstall command key value.
        /// </summary>
        private const string uninstallKeyName = "UninstallString";

        /// <summary>
        /// Name of subdir with profiles.
        /// </summary>
        private const string profilesSubDir = "Users";

        /// <summary>
        /// Name of subdir contained Trillian settings folder in application data directory.
        /// </summary>
        private const string profilesAppDataSubdir = "Trillian\\users\\";

        /// <summary>
        /// Name of subdir contained Trillian default settings in application data directory.
        /// </summary>
        private const string defaultSubDir = "default";

        /// <summary>
        /// Name of subdir contained Trillian default settings log files in application data directory.
        /// </summary>
        private const string logsSubDir = "logs";

        /// <summary>
        /// Name of subdir of AIM protocol.
        /// </summary>
        private const string aimSubDir = "AIM";

        /// <summary>
        /// Name of subdir of Facebook protocol.
        /// </summary>
        private const string facebookSubDir = "FACEBOOK";

        /// <summary>
        /// Name of subdir of Google protocol.
        /// </summary>
        private const string googleSubDir = "GOOGLE";

        /// <summary>
        /// Name of subdir of ICQ protocol.
        /// </summary>
        private const string icqSubDir = "ICQ";

        /// <summary>
        /// Name of subdir of MSN protocol.
        /// </summary>
        private const string msnSubDir = "MSN";

        /// <summary>
        /// Name of subdir of My Space protocol.
        /// </summary>
        private const string mySpaceSubDir = "MYSPACE";

        /// <summary>
        /// Name of subdir of Skype protocol.
        /// </summary>
        private const string skypeSubDir = "SKYPE";

        /// <summary>
        /// Name of subdir of Twitter protocol.
        /// </summary>
        private const string twitterSubDir = "TWITTER";

        /// <summary>
        /// Name of subdir of Yahoo protocol.
        /// </summary>
        private const string yahooSubDir = "YAHOO";

        /// <summary>
        /// Name of AIM protocol settings file.
        /// </summary>
        private const string aimIniFile = "aim.ini";

        /// <summary>
        /// Name of Facebook protocol settings file.
        /// </summary>
        private const string facebookIniFile = "facebook.ini";

        /// <summary>
        /// Name of Google protocol settings file.
        /// </summary>
        private const string googleIniFile = "google.ini";

        /// <summary>
        /// Name of ICQ protocol settings file.
        /// </summary>
        private const string icqIniFile = "icq.ini";

        /// <summary>
        /// Name of MSN protocol settings file.
        /// </summary>
        private const string msnIniFile = "msn.ini";

        /// <summary>
        /// Name of My Space protocol settings file.
        /// </summary>
        private const string mySpaceIniFile = "myspace.ini";

        /// <summary>
        /// Name of Skype protocol settings file.
        /// </summary>
        private const string skypeIniFile = "skype.ini";

        /// <summary>
        /// Name of Twitter protocol settings file.
        /// </summary>
        private const string twitterIniFile = "twitter.ini";

        /// <summary>
        /// Name of Yahoo protocol settings file.
        /// </summary>
        private const string yahooIniFile = "yahoo.ini";

        /// <summary>
        /// Name of contacts file.
        /// </summary>
        private const string contactFileName = "Buddies.xml";

        /// <summary>
        /// Name of subfolder where history is stored.
        /// </summary>
        private const string historySubDir = "Query";

        /// <summary>
        /// Extension of the file to store message records.
        /// </summary>
        private const string historyFileExtension = "xml";

        /// <summary>
        /// Configuration separator, which is used in Trillian *.ini files.
        /// </summary>
        private const char configSeparator = '=';

        /// <summary>
        /// Key for user name in Trillian *.ini file.
        /// </summary>
        private const string nameKey = "name";

        /// <summary>
        /// Message node in XML history spul.
        /// </summary>
        private const string messageNode = "message";

        /// <summary>
        /// XPath to find user nodes.
        /// </summary>
        private const string buddyXPath = "/buddies/section/group/buddy";

        /// <summary>
        /// Smiley assets folders naming convention.
        /// </summary>
        private const string assetsPostfix = "-assets";

        /// <summary>
        /// History records file mask.
        /// </summary>
        private readonly string historyFileMask;

        /// <summary>
        /// Hexadecimal string recognizer.
        /// </summary>
        private static readonly Regex hexRegex = new Regex("^[0-9a-fA-F]+$");

        /// <summary>
        /// Known profile dir subdir.
        /// </summary>
        private readonly string empiricOne;

        /// <summary>
        /// Known profile parent dir subdir.
        /// </summary>
        private readonly string empiricTwo;

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics;

        /// <summary>
        /// Protocol subdirs with their settings files.
        /// </summary>
        private static readonly string[,] protocols =
        {
            { aimSubDir, aimIniFile }, { facebookSubDir, facebookIniFile }, { googleSubDir, googleIniFile },
            { icqSubDir, icqIniFile }, { msnSubDir, msnIniFile }, { mySpaceSubDir, mySpaceIniFile },
            { skypeSubDir, skypeIniFile }, { twitterSubDir, twitterIniFile }, { yahooSubDir, yahooIniFile }
        };

        /// <summary>
        /// Initializes a new instance of the TrillianAnalyzer class.
        /// </summary>
        public TrillianAnalyzer()
        {
            historyFileMask = "*." + historyFileExtension;
            empiricOne = logsSubDir;
            empiricTwo = defaultSubDir;
            searchEmpirics = new List<string>(new string[] { empiricOne, empiricTwo });
        }

        /// <summary>
        /// Gets type of messenger.
        /// </summary>
        public override MessengerType MessengerType
        {
            get { return MessengerType.Trillian; }
        }

        /// <summary>
        /// Extracts history of the profile's protocol.
        /// </summary>
        /// <param name="profile">Profile to extract history of.</param>
        /// <returns>History with a contact for each history file.</returns>
        public override History GetHistory(Profile profile)
        {
            History history = new History(profile.Uin);
            Dictionary<string, string> nicks = new Dictionary<string, string>();
            string buddiesFile = (string)profile.Config[contactFileName];

            if (File.Exists(buddiesFile))
            {
                foreach (XPathNavigator buddy in new XPathDocument(buddiesFile).CreateNavigator().Select(buddyXPath))
                {
                    nicks[buddy.GetAttribute(nameKey, string.Empty)] = buddy.Value;
                }
            }

            foreach (string historyFile in Directory.GetFiles((string)profile.Config[historySubDir], historyFileMask))
            {
                string id = Path.GetFileNameWithoutExtension(historyFile);
                string nick;
                Contact contact = new Contact(MessengerType, id, nicks.TryGetValue(id, out nick) ? nick : id, string.Empty, id);

                using (XmlReader reader = XmlReader.Create(historyFile, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                {
                    while (reader.ReadToFollowing(messageNode))
                    {
                        string type = reader.GetAttribute(Attribute.Type);

                        if ((type == Direction.Incoming) || (type == Direction.Outgoing))
                        {
                            contact.Messages.Add(new Message(
                                reader.GetAttribute(Attribute.From),
                                profile.Uin,
                                type == Direction.Outgoing,
                                ConvertUnixTimeStampToDateTime(long.Parse(reader.GetAttribute(Attribute.Time))),
                                reader.GetAttribute(Attribute.Text),
                                false));
                        }
                    }
                }

                history.Contacts.Add(contact);
            }

            Logger.Instance().Info(string.Format(
                "Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }

        /// <summary>
        /// Finds profiles in the users folders under application data and the install folder.
        /// </summary>
        /// <returns>Found profiles.</returns>
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            List<string> usersFolders = new List<string>();
            usersFolders.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), profilesAppDataSubdir));

            RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(uninstallKeyBranch);
            string uninstallCommand = (uninstallKey != null) ? uninstallKey.GetValue(uninstallKeyName) as string : null;

            if (!string.IsNullOrEmpty(uninstallCommand))
            {
                usersFolders.Add(Path.Combine(Path.GetDirectoryName(uninstallCommand.Trim('"')), profilesSubDir));
            }

            foreach (string usersFolder in usersFolders.FindAll(Directory.Exists))
            {
                foreach (ImsSearchResult result in SearchProfiles(usersFolder))
                {
                    yield return result.Profile;
                }
            }
        }

        /// <summary>
        /// Finds profiles in the profile folders that hold a logs folder.
        /// </summary>
        /// <param name="folderToSearch">Folder to search in.</param>
        /// <returns>Found profiles.</returns>
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string logsFolder in Directory.GetDirectories(folderToSearch, logsSubDir, SearchOption.AllDirectories))
            {
                foreach (Profile profile in GetProtocolProfiles(Path.GetDirectoryName(logsFolder)))
                {
                    yield return new ImsSearchResult(profile, searchEmpirics, new string[0]);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether profile is a folder.
        /// </summary>
        /// <returns>Always true.</returns>
        public override bool ProfileIsFolder()
        {
            return true;
        }

        /// <summary>
        /// Checks whether the path is a profile folder with logs.
        /// </summary>
        /// <param name="profilePath">Path to check.</param>
        /// <returns>True if the path looks like profile.</returns>
        public override bool PathLooksLikeProfile(string profilePath)
        {
            return Directory.Exists(Path.Combine(profilePath, logsSubDir));
        }

        /// <summary>
        /// Makes a profile for each protocol with history in a profile folder.
        /// </summary>
        /// <param name="profileFolder">Profile folder, "default" or hexadecimal named.</param>
        /// <returns>Profiles of the folder.</returns>
        private IEnumerable<Profile> GetProtocolProfiles(string profileFolder)
        {
            string folderName = Path.GetFileName(profileFolder);

            if ((folderName == defaultSubDir) || hexRegex.IsMatch(folderName))
            {
                for (int index = 0; index < protocols.GetLength(0); index++)
                {
                    string queryFolder = Path.Combine(profileFolder, logsSubDir, protocols[index, 0], historySubDir);

                    if (Directory.Exists(queryFolder))
                    {
                        Profile profile = new Profile(MessengerType);
                        profile.Uin = ReadName(Path.Combine(profileFolder, protocols[index, 1])) ?? protocols[index, 0];
                        profile.Config.Add(historySubDir, queryFolder);
                        profile.Config.Add(contactFileName, Path.Combine(profileFolder, contactFileName));

                        Logger.Instance().Trace(string.Format("Found profile {0} in folder {1}", profile.Uin, queryFolder));

                        yield return profile;
                    }
                }
            }
        }

        /// <summary>
        /// Reads user name from a protocol settings file.
        /// </summary>
        /// <param name="iniFile">Settings file.</param>
        /// <returns>User name or null.</returns>
        private static string ReadName(string iniFile)
        {
            if (File.Exists(iniFile))
            {
                foreach (string line in File.ReadAllLines(iniFile))
                {
                    string[] pair = line.Split(new char[] { configSeparator }, 2);

                    if ((pair.Length == 2) && (pair[0].Trim() == nameKey))
                    {
                        return pair[1].Trim();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Attribute names of history XML records.
        /// </summary>
        private struct Attribute
        {
            /// <summary>
            /// Message send nanotime attribute name.
            /// </summary>
            public const string Time = "time";

            /// <summary>
            /// Message type attribute name.
            /// </summary>
            public const string Type = "type";

            /// <summary>
            /// Message sender username attribute name.
            /// </summary>
            public const string From = "from";

            /// <summary>
            /// Message text attribute name.
            /// </summary>
            public const string Text = "text";

            /// <summary>
            /// Smiley URL.
            /// </summary>
            public const string Uri = "uri";
        }

        /// <summary>
        /// Message direction type values.
        /// </summary>
        private struct Direction
        {
            /// <summary>
            /// Income message.
            /// </summary>
            public const string Incoming = "incoming_privateMessage";

            /// <summary>
            /// Outcome message.
            /// </summary>
            public const string Outgoing = "outgoing_privateMessage";
        }
    }
}
