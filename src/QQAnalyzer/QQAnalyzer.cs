/*
 * Holds the MsgEx.db history file name and the search hint fields used to find QQ data.
 * The Install value of the Tencent\QQ key names the QQ folder; each subfolder of it that holds
 * MsgEx.db is the profile of the uin that names it. MsgEx.db has a table for each QQMsgType kind
 * that it holds, with the columns uin (the contact, or the group), time (a Unix time stamp in
 * seconds), sent (1 when the profile owner sent it) and text.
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
    internal sealed class QQAnalyzer : BaseAnalyzer
    {
        private const string historyFileName = "MsgEx.db";

        private const string qqKeyBranch = @"SOFTWARE\Tencent\QQ";

        private const string installValueName = "Install";

        private readonly string empiricOne;

        private readonly string empiricTwo;

        /// <summary>
        /// The list reference is fixed after construction, but its contents can still change.
        /// </summary>
        private readonly List<string> searchEmpirics;

        #region Ctor & Dtor...
        public QQAnalyzer()
        {
            this.empiricOne = QQAnalyzer.historyFileName;
            this.empiricTwo = QQAnalyzer.qqKeyBranch;
            this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
        }
        #endregion

        #region IAnalyzer Members...
        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            string historyPath = (string)profile.Config[QQAnalyzer.historyFileName];

            if (!this.PathLooksLikeProfile(historyPath))
            {
                Logger.Instance().Warning(string.Format("QQ history file doesn't exist: {0}", historyPath));
                return null;
            }

            History history = new History(profile.Uin);
            string connectionString = "Data Source=" + historyPath;
            List<string> tables = BaseAnalyzer.ReadDatabase(connectionString, "SELECT name FROM sqlite_master").Select(row => row.GetString(0)).ToList();

            foreach (string kind in Enum.GetNames(typeof(QQMsgType)).Where(tables.Contains))
            {
                foreach (IDataRecord row in BaseAnalyzer.ReadDatabase(connectionString, string.Format("SELECT uin, time, sent, text FROM [{0}]", kind)))
                {
                    string uin = Convert.ToString(row[0]);
                    string id = string.Concat(kind, "_", uin);
                    Contact contact;

                    if (!history.Contacts.TryGetValue(id, out contact))
                    {
                        contact = new Contact(this.MessengerType, uin, uin, kind, id);
                        history.Contacts.Add(contact);
                    }

                    contact.Messages.Add(new Message(
                        uin, profile.Uin, Convert.ToInt32(row[2]) == 1, this.ConvertUnixTimeStampToDateTime(Convert.ToInt64(row[1])), Convert.ToString(row[3]), false));
                }
            }

            return history;
        }
        #endregion

        #region IEnumerable<Profile> GetInstalledProfiles()...
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            RegistryKey qqKey = Registry.LocalMachine.OpenSubKey(QQAnalyzer.qqKeyBranch);
            string qqFolder = (qqKey == null) ? null : (string)qqKey.GetValue(QQAnalyzer.installValueName);

            if (!Directory.Exists(qqFolder))
            {
                Logger.Instance().Info("QQ folder was not found in registry.");
                return new Profile[0];
            }

            return this.SearchProfiles(qqFolder).Select(found => found.Profile);
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            return this.SearchProfileFiles(folderToSearch, QQAnalyzer.historyFileName, this.searchEmpirics);
        }
        #endregion

        #region MessengerType MessengerType
        public override MessengerType MessengerType
        {
            get { return MessengerType.QQ; }
        }
        #endregion

        #region bool ProfileIsFolder()...
        public override bool ProfileIsFolder()
        {
            return false;
        }
        #endregion

        #region bool PathLooksLikeProfile(...
        public override bool PathLooksLikeProfile(string profilePath)
        {
            return File.Exists(profilePath) && string.Equals(Path.GetFileName(profilePath), QQAnalyzer.historyFileName, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region string ProfileExtension()...
        public override string ProfileExtension()
        {
            return Path.GetExtension(QQAnalyzer.historyFileName);
        }
        #endregion
        #endregion
    }
}
