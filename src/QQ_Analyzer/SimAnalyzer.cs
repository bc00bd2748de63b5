/*
 * Analyzer for one messenger. It holds the uninstall registry branch, subfolder names and regexes
 * used to find installs. FetchProfilesFromDatabase builds offline profiles from history file names
 * as a lazy iterator: each file whose path matches historyFileRegex yields a Profile whose Uin is
 * the file's number and whose Config holds the sim folder.
 *
 * The sim folder lies in the install folder (the folder of the uninstall command). Its history
 * folder holds one file for each user, named by the user's number, with one message a line:
 * contact;time in seconds since 1970 (UTC);1 if sent, 0 if received;text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Linq;
using Microsoft.Win32;
using QQAnalyzer;

namespace QQ_Analyzer
{
    internal sealed class SimAnalyzer : BaseAnalyzer
    {
        private const string uninstallRegistryBranch =
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SIM";

        private const string uninstallKeyName = "Uninstall";

        private const string simSubDir = "sim";
        private const string historySubDir = "history";

        private readonly Regex profileRegex;
        private readonly Regex historyFileRegex;

        private readonly string empiricOne;
        private readonly string empiricTwo;
        private readonly List<string> searchEmpirics;

        #region Ctor & Dtor...
        public SimAnalyzer()
        {
            this.profileRegex = new Regex(@"[\\/]" + SimAnalyzer.simSubDir + @"[\\/]?$", RegexOptions.IgnoreCase);
            this.historyFileRegex = new Regex(@"[\\/]" + SimAnalyzer.historySubDir + @"[\\/](\d+)$", RegexOptions.IgnoreCase);
            this.empiricOne = SimAnalyzer.simSubDir;
            this.empiricTwo = SimAnalyzer.historySubDir;
            this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
        }
        #endregion

        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            History history = new History(profile.Uin);
            string historyDir = Path.Combine((string)profile.Config[SimAnalyzer.simSubDir], SimAnalyzer.historySubDir);

            foreach (string historyFile in Directory.GetFiles(historyDir))
            {
                Match match = this.historyFileRegex.Match(historyFile);

                if (match.Success && (match.Groups[1].Value == profile.Uin))
                {

                    foreach (string line in File.ReadAllLines(historyFile))
                    {
                        string[] fields = line.Split(new char[] { ';' }, 4);

                        if (fields.Length == 4)
                        {
                            Contact contact = history.GetContactByUin(fields[0]);

                            if (contact == null)
                            {
                                contact = new Contact(this.MessengerType, fields[0], fields[0], fields[0], fields[0]);
                                history.Contacts.Add(contact);
                            }

                            contact.Messages.Add(new Message(
                                fields[0], profile.Uin, fields[2] == "1", this.ConvertUnixTimeStampToDateTime(long.Parse(fields[1])), fields[3], false));
                        }
                        else
                        {
                            Logger.Instance().Warning(string.Format("Cannot parse message line: {0}", line));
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
            RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(SimAnalyzer.uninstallRegistryBranch);
            string uninstallCommand = (uninstallKey != null) ? uninstallKey.GetValue(SimAnalyzer.uninstallKeyName) as string : null;

            if (string.IsNullOrEmpty(uninstallCommand) || !Directory.Exists(Path.GetDirectoryName(uninstallCommand.Trim('"'))))
            {
                Logger.Instance().Info(string.Format("No install folder found under {0}.", SimAnalyzer.uninstallRegistryBranch));

                return new Profile[0];
            }

            return this.SearchProfiles(Path.GetDirectoryName(uninstallCommand.Trim('"'))).Select(result => result.Profile);
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (string simFolder in Directory.GetDirectories(folderToSearch, SimAnalyzer.simSubDir, SearchOption.AllDirectories))
            {
                if (this.PathLooksLikeProfile(simFolder))
                {
                    foreach (Profile profile in this.FetchProfilesFromDatabase(simFolder, SimAnalyzer.simSubDir, Path.Combine(simFolder, SimAnalyzer.historySubDir)))
                    {
                        yield return new ImsSearchResult(profile, this.searchEmpirics, new string[0]);
                    }
                }
            }
        }
        #endregion

        #region MessengerType, ProfileIsFolder, PathLooksLikeProfile...
        public override MessengerType MessengerType
        {
            get { return MessengerType.Sim; }
        }

        public override bool ProfileIsFolder()
        {
            return true;
        }

        public override bool PathLooksLikeProfile(string profilePath)
        {
            return this.profileRegex.IsMatch(profilePath) && Directory.Exists(Path.Combine(profilePath, SimAnalyzer.historySubDir));
        }
        #endregion

        private IEnumerable<Profile> FetchProfilesFromDatabase(string databasePathFull, string databaseFile, string historyDir)
        {
            // This runs on the first MoveNext, not at the call, so a missing folder throws while
            // enumerating. GetFiles returns full paths, so the regex is matched against the whole
            // path.
            string[] historyFiles = Directory.GetFiles(historyDir);
            string offlineUser;

            foreach (string historyFile in historyFiles)
            {
                Match match = historyFileRegex.Match(historyFile);

                if (match.Success)
                {	// good, profile history file
                    // Group 1 of historyFileRegex is taken as the user number. It becomes the
                    // profile's Uin.
                    offlineUser = match.Groups[1].Value;

					// found offline user
					Profile profile = new Profile(Messenger.Sim);
					profile.Config.Add(SimAnalyzer.simSubDir, databasePathFull);
					profile.Uin = offlineUser;

                    yield return profile;
                }
            }
        }
    }
}
