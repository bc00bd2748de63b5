/*
 * Locates QIP installs through either of two uninstall registry keys and reads their text history
 * files and .cl contact lists with regular expressions. Header lines give the date and the dialog
 * partner, and two separator strings tell message directions apart. The ReadingState values track
 * which kind of line a history parser expects next.
 *
 * The install folder is the folder of the uninstall command; each Users\<uin> folder with a History
 * subfolder is a profile. A history file, named by the contact's uin, holds dialogs: a date line,
 * then messages, each a separator line, a name and time line and the text lines up to the next
 * separator or date line. Dates read as dd.MM.yyyy and times as H:mm:ss. Every *.cl file in the
 * profile folder lists contacts, one a line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="The class name follows messenger naming")]
    internal sealed class QipAnalyzer : BaseAnalyzer
    {
        private const string uninstallKeyBranch = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP2005";

        private const string uninstallKeyBranch2 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP";

        /// <summary>
        /// The two separators differ only in the arrow before the final dash, so a line must be
        /// compared in full to learn its direction.
        /// </summary>
        private const string outputMessageSeparator = @"-------------------------------------->-";

        private const string inputMessageSeparator = @"--------------------------------------<-";

        private const string uninstallKeyName = @"UninstallString";

        private const string profilesSubDir = "Users";

        private const string historySubDir = "History";

        private const string historyFileExtension = "txt";

        private const string contactsExtension = "cl";

        private readonly string historyFileMask;

        private readonly Regex nameTimeRegex = new Regex(@"^(?<nickName>.+)\s</b>\s\[(?<time>.+)\]$");

        private readonly Regex timeRegex = new Regex(@"^.+\[(?<time>.+)\]$");

        private readonly Regex dateRegex = new Regex(@"====================   (?<date>.+)\s\sDialog with\s(?<dialogPartner>.+)\s==================$");

        /// <summary>
        /// A contact line matches only when every attribute appears in this order, with last as
        /// NN.NN.NNNN and last_time as NN:NN. The nickName, name and nick groups may be empty.
        /// </summary>
        private readonly Regex contactRegex = new Regex(@"""(?<nickName>.*)""\s(?<uin>[0-9]+)\s+name=""(?<name>.*)""\snick=""(?<nick>.*)""\sicon=""(?<icon>[0-9]+)""\s+last=""(?<date>[0-9]{2}\.[0-9]{2}\.[0-9]{4})""\s+last_time=""(?<time>[0-9]{2}:[0-9]{2})""");

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly List<string> searchEmpirics;

        private enum ReadingState
        {
            None = 0,
            ReadingMessage = 1,
            ReadingIo = 2,
            ReadingNameTime = 3
        }

        #region Ctor & Dtor...
        public QipAnalyzer()
        {
            this.historyFileMask = string.Concat("*.", QipAnalyzer.historyFileExtension);
            this.empiricOne = QipAnalyzer.profilesSubDir;
            this.empiricTwo = QipAnalyzer.historySubDir;
            this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
        }
        #endregion

        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            string profileFolder = (string)profile.Config[QipAnalyzer.profilesSubDir];
            History history = new History(profile.Uin);

            foreach (string contactList in Directory.GetFiles(profileFolder, string.Concat("*.", QipAnalyzer.contactsExtension)))
            {
                foreach (Match match in this.contactRegex.Matches(File.ReadAllText(contactList)))
                {
                    string uin = match.Groups["uin"].Value;
                    string nickName = match.Groups["nickName"].Value;

                    if (history.GetContactByUin(uin) == null)
                    {
                        history.Contacts.Add(new Contact(this.MessengerType, uin, uin, match.Groups["name"].Value, string.Empty,
                            nickName.Length > 0 ? nickName : match.Groups["nick"].Value));
                    }
                }
            }

            foreach (string historyFile in Directory.GetFiles(Path.Combine(profileFolder, QipAnalyzer.historySubDir), this.historyFileMask))
            {
                this.ReadHistoryFile(historyFile, profile.Uin, history);
            }

            Logger.Instance().Info(string.Format(
                "Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }
        #endregion

        #region IEnumerable<Profile> GetInstalledProfiles()...
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            foreach (string keyBranch in new string[] { QipAnalyzer.uninstallKeyBranch, QipAnalyzer.uninstallKeyBranch2 })
            {
                RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(keyBranch);
                string uninstallCommand = (uninstallKey != null) ? uninstallKey.GetValue(QipAnalyzer.uninstallKeyName) as string : null;

                if (!string.IsNullOrEmpty(uninstallCommand) && Directory.Exists(Path.GetDirectoryName(uninstallCommand.Trim('"'))))
                {
                    foreach (ImsSearchResult result in this.SearchProfiles(Path.GetDirectoryName(uninstallCommand.Trim('"'))))
                    {
                        yield return result.Profile;
                    }
                }
            }
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string historyFolder in Directory.GetDirectories(folderToSearch, QipAnalyzer.historySubDir, SearchOption.AllDirectories))
            {
                string profileFolder = Path.GetDirectoryName(historyFolder);

                if (string.Equals(Path.GetFileName(Path.GetDirectoryName(profileFolder)), QipAnalyzer.profilesSubDir, StringComparison.OrdinalIgnoreCase))
                {
                    yield return new ImsSearchResult(this.CreateProfile(QipAnalyzer.profilesSubDir, profileFolder), this.searchEmpirics, new string[0]);
                }
            }
        }
        #endregion

        #region MessengerType, ProfileIsFolder, PathLooksLikeProfile...
        public override MessengerType MessengerType
        {
            get { return MessengerType.Qip; }
        }

        public override bool ProfileIsFolder()
        {
            return true;
        }

        public override bool PathLooksLikeProfile(string profilePath)
        {
            return Directory.Exists(Path.Combine(profilePath, QipAnalyzer.historySubDir));
        }
        #endregion

        #region Inner logic...
        private void ReadHistoryFile(string historyFile, string profileUin, History history)
        {
            string contactUin = Path.GetFileNameWithoutExtension(historyFile);
            Contact contact = null;
            ReadingState state = ReadingState.None;
            string date = null;
            string time = null;
            bool sent = false;
            List<string> text = new List<string>();

            foreach (string line in File.ReadAllLines(historyFile))
            {
                Match dateMatch = this.dateRegex.Match(line);
                bool separator = (line == QipAnalyzer.outputMessageSeparator) || (line == QipAnalyzer.inputMessageSeparator);

                if (dateMatch.Success || (separator && (state != ReadingState.None)))
                {
                    if (state == ReadingState.ReadingMessage)
                    {
                        this.AddMessage(contact, profileUin, sent, date, time, text);
                    }

                    if (dateMatch.Success)
                    {
                        date = dateMatch.Groups["date"].Value;
                        contact = history.GetContactByUin(contactUin);

                        if (contact == null)
                        {
                            contact = new Contact(this.MessengerType, contactUin, dateMatch.Groups["dialogPartner"].Value, contactUin, contactUin);
                            history.Contacts.Add(contact);
                        }

                        state = ReadingState.ReadingIo;
                    }
                    else
                    {
                        sent = line == QipAnalyzer.outputMessageSeparator;
                        state = ReadingState.ReadingNameTime;
                    }
                }
                else if (state == ReadingState.ReadingNameTime)
                {
                    Match nameTimeMatch = this.nameTimeRegex.Match(line);
                    time = (nameTimeMatch.Success ? nameTimeMatch : this.timeRegex.Match(line)).Groups["time"].Value;
                    text.Clear();
                    state = ReadingState.ReadingMessage;
                }
                else if (state == ReadingState.ReadingMessage)
                {
                    text.Add(line);
                }
            }

            if (state == ReadingState.ReadingMessage)
            {
                this.AddMessage(contact, profileUin, sent, date, time, text);
            }
        }

        private void AddMessage(Contact contact, string profileUin, bool sent, string date, string time, List<string> text)
        {
            DateTime dateTime = DateTime.ParseExact(string.Concat(date, " ", time), "dd.MM.yyyy H:mm:ss", CultureInfo.InvariantCulture);

            contact.Messages.Add(new Message(contact.Uin, profileUin, sent, dateTime, string.Join(Environment.NewLine, text.ToArray()).TrimEnd(), false));
        }
        #endregion
    }
}
