/*
 * Holds the registry locations, folder names and .qhf file mask used to find QIP Infium profiles
 * and their history files.
 * A profile is a Profiles\<uin> folder beside the uninstall command or in QIP of the application
 * data folder. Each <contact uin>.qhf of its History folder is a SQLite database with a history
 * table of the columns time (a Unix time stamp in seconds), sent (1 when the profile owner sent
 * it) and text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="The class name follows messenger naming")]
    internal sealed class QipInfiumAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// The _is1 key and the plain key are both kept, so either install registration can be
        /// tried.
        /// </summary>
        private const string uninstallKeyBranch = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP Infium_is1";

        private const string uninstallKeyBranch2 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP Infium";

        private const string uninstallKeyName = @"UninstallString";

        private const string profilesSubDir = "Profiles";

        private const string historySubDir = "History";

        private const string qipSubDir = "QIP";

        private const string historyFileExtension = "qhf";

        /// <summary>
        /// Readonly with no initializer, so only a constructor can give it a value.
        /// </summary>
        private readonly string historyFileMask;

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly List<string> searchEmpirics;

        #region Ctor & Dtor...
        public QipInfiumAnalyzer()
        {
            this.historyFileMask = "*." + QipInfiumAnalyzer.historyFileExtension;
            this.empiricOne = Path.Combine(QipInfiumAnalyzer.qipSubDir, QipInfiumAnalyzer.profilesSubDir);
            this.empiricTwo = QipInfiumAnalyzer.profilesSubDir;
            this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
        }
        #endregion

        #region IAnalyzer Members...
        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            string profileFolder = (string)profile.Config[QipInfiumAnalyzer.profilesSubDir];

            if (!this.PathLooksLikeProfile(profileFolder))
            {
                Logger.Instance().Warning(string.Format("QIP Infium profile has no history: {0}", profileFolder));
                return null;
            }

            History history = new History(profile.Uin);

            foreach (string historyFile in Directory.GetFiles(Path.Combine(profileFolder, QipInfiumAnalyzer.historySubDir), this.historyFileMask))
            {
                string uin = Path.GetFileNameWithoutExtension(historyFile);
                Contact contact = new Contact(this.MessengerType, uin, uin, string.Empty, uin);

                foreach (IDataRecord row in BaseAnalyzer.ReadDatabase("Data Source=" + historyFile, "SELECT time, sent, text FROM history"))
                {
                    contact.Messages.Add(new Message(
                        uin, profile.Uin, Convert.ToInt32(row[1]) == 1, this.ConvertUnixTimeStampToDateTime(Convert.ToInt64(row[0])), Convert.ToString(row[2]), false));
                }

                history.Contacts.Add(contact);
            }

            return history;
        }
        #endregion

        #region IEnumerable<Profile> GetInstalledProfiles()...
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            List<string> profilesFolders = new List<string>();
            profilesFolders.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), this.empiricOne));
            RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(QipInfiumAnalyzer.uninstallKeyBranch)
                ?? Registry.LocalMachine.OpenSubKey(QipInfiumAnalyzer.uninstallKeyBranch2);

            if (uninstallKey != null)
            {
                string uninstallCommand = ((string)uninstallKey.GetValue(QipInfiumAnalyzer.uninstallKeyName)).Trim('"');
                profilesFolders.Add(Path.Combine(Path.GetDirectoryName(uninstallCommand), this.empiricTwo));
            }

            return profilesFolders.Where(Directory.Exists)
                .SelectMany(Directory.GetDirectories)
                .Where(this.PathLooksLikeProfile)
                .Select(profileFolder => this.CreateProfile(QipInfiumAnalyzer.profilesSubDir, profileFolder));
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            return Directory.GetDirectories(folderToSearch, QipInfiumAnalyzer.historySubDir, SearchOption.AllDirectories)
                .Select(Path.GetDirectoryName)
                .Where(this.PathLooksLikeProfile)
                .Select(profileFolder => new ImsSearchResult(this.CreateProfile(QipInfiumAnalyzer.profilesSubDir, profileFolder), this.searchEmpirics, new string[0]));
        }
        #endregion

        #region MessengerType MessengerType
        public override MessengerType MessengerType
        {
            get { return MessengerType.QipInfium; }
        }
        #endregion

        #region bool ProfileIsFolder()...
        public override bool ProfileIsFolder()
        {
            return true;
        }
        #endregion

        #region bool PathLooksLikeProfile(...
        public override bool PathLooksLikeProfile(string profilePath)
        {
            string historyFolder = Path.Combine(profilePath ?? string.Empty, QipInfiumAnalyzer.historySubDir);

            return Directory.Exists(historyFolder) && Directory.GetFiles(historyFolder, this.historyFileMask).Length > 0;
        }
        #endregion
        #endregion
    }
}
