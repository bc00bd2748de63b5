/*
 * Reads Pidgin logs under the .purple\logs folder in both HTML and plain-text form. Regular
 * expressions split header lines into buddy, date and time, and message lines into time, buddy and
 * text.
 *
 * Logs lie in .purple\logs\<protocol>\<account>\<buddy>\*.html or *.txt; each account folder is
 * a profile, named by the folder. A message is taken as sent when its buddy name is the account's
 * name, and as received otherwise; the first other name met for a buddy is its alias (nick). A
 * message's time is the header's date followed by the time of its line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage", Justification = "It's ok we've read the documentation carefully")]
    internal sealed class PidginAnalyzer : BaseAnalyzer
    {
        private const string pidginProfilePathName = @".purple\logs";

        private const string pidginFolderName = ".purple";

        private const string messageLineHtml = @"<font color=""(?<fontColor>.+)""><font size=""2"">\((?<time>.+)\)</font> <b>(?<buddyName>.+):</b></font>(?<messageText>.+)<br/>";

        private const string messageLineTxt = @"\((?<time>.+)\) (?<buddyName>.+): (?<messageText>.+)";

        /// <summary>
        /// The HTML header is the text header wrapped in a title element, so both forms yield the
        /// same groups: buddyName, date, time and otherData.
        /// </summary>
        private const string dateLineHtml = @"<title>Conversation with (?<buddyName>.+) at (?<date>.+) (?<time>.+) on (?<otherData>.+)</title>";

        private const string dateLineTxt = @"Conversation with (?<buddyName>.+) at (?<date>.+) (?<time>.+) on (?<otherData>.+)";

        private Dictionary<string, string> contactIdAliaseDictionary;

        #region Ctor & Dtor...
        public PidginAnalyzer()
        {
            this.contactIdAliaseDictionary = new Dictionary<string, string>();
        }
        #endregion

        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            string accountFolder = (string)profile.Config[PidginAnalyzer.pidginProfilePathName];
            History history = new History(profile.Uin);

            this.contactIdAliaseDictionary.Clear();

            foreach (string logFile in Directory.GetFiles(accountFolder, "*.*", SearchOption.AllDirectories))
            {
                bool html = Path.GetExtension(logFile).StartsWith(".htm", StringComparison.OrdinalIgnoreCase);

                if (html || string.Equals(Path.GetExtension(logFile), ".txt", StringComparison.OrdinalIgnoreCase))
                {
                    Regex dateRegex = new Regex(html ? PidginAnalyzer.dateLineHtml : PidginAnalyzer.dateLineTxt);
                    Regex messageRegex = new Regex(html ? PidginAnalyzer.messageLineHtml : PidginAnalyzer.messageLineTxt);
                    string contactId = null;
                    string date = null;

                    foreach (string line in File.ReadAllLines(logFile))
                    {
                        Match dateMatch = dateRegex.Match(line);
                        Match messageMatch = messageRegex.Match(line);

                        if (dateMatch.Success)
                        {
                            contactId = dateMatch.Groups["buddyName"].Value;
                            date = dateMatch.Groups["date"].Value;
                        }

                        if (messageMatch.Success && (contactId != null))
                        {
                            string buddyName = messageMatch.Groups["buddyName"].Value;
                            bool sent = buddyName == profile.Uin;

                            history.AddMessage(
                                this.MessengerType,
                                buddyName,
                                contactId,
                                contactId,
                                string.Empty,
                                contactId,
                                sent,
                                string.Concat(date, " ", messageMatch.Groups["time"].Value),
                                messageMatch.Groups["messageText"].Value.Trim(),
                                false);

                            if (!sent && !this.contactIdAliaseDictionary.ContainsKey(contactId))
                            {
                                this.contactIdAliaseDictionary.Add(contactId, buddyName);
                                history.GetContactByUin(contactId).NickName = buddyName;
                            }
                        }
                    }
                }
            }

            Logger.Instance().Info(string.Format(
                "Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }
        #endregion

        #region IEnumerable<Profile> GetInstalledProfiles()...
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            return this.GetAccountProfiles(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PidginAnalyzer.pidginProfilePathName));
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string pidginFolder in Directory.GetDirectories(folderToSearch, PidginAnalyzer.pidginFolderName, SearchOption.AllDirectories))
            {
                string logsFolder = Path.Combine(Path.GetDirectoryName(pidginFolder), PidginAnalyzer.pidginProfilePathName);

                foreach (Profile profile in this.GetAccountProfiles(logsFolder))
                {
                    yield return new ImsSearchResult(profile, new string[] { PidginAnalyzer.pidginFolderName }, new string[0]);
                }
            }
        }
        #endregion

        #region MessengerType, ProfileIsFolder, PathLooksLikeProfile...
        public override MessengerType MessengerType
        {
            get { return MessengerType.Pidgin; }
        }

        public override bool ProfileIsFolder()
        {
            return true;
        }

        public override bool PathLooksLikeProfile(string profilePath)
        {
            return Directory.Exists(profilePath);
        }
        #endregion

        #region Inner logic...
        /// <summary>
        /// One profile for each account folder of each protocol folder under the logs folder.
        /// </summary>
        private IEnumerable<Profile> GetAccountProfiles(string logsFolder)
        {
            if (Directory.Exists(logsFolder))
            {
                foreach (string protocolFolder in Directory.GetDirectories(logsFolder))
                {
                    foreach (string accountFolder in Directory.GetDirectories(protocolFolder))
                    {
                        Profile profile = new Profile(this.MessengerType);
                        profile.Uin = Path.GetFileName(accountFolder);
                        profile.Config.Add(PidginAnalyzer.pidginProfilePathName, accountFolder);

                        Logger.Instance().Trace(string.Format("Found profile {0} in folder {1}", profile.Uin, accountFolder));

                        yield return profile;
                    }
                }
            }
            else
            {
                Logger.Instance().Info(string.Format("Folder {0} doesn't exist.", logsFolder));
            }
        }
        #endregion
    }
}
