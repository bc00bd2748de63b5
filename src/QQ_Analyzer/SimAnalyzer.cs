/*
 * Analyzer for one messenger. It holds the uninstall registry branch, subfolder names and regexes
 * used to find installs. FetchProfilesFromDatabase builds offline profiles from history file names
 * as a lazy iterator: each file whose path matches historyFileRegex yields a Profile that is
 * attached to topLevel as it is produced.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Data.Linq;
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
                    // Group 1 of historyFileRegex is taken as the user number. It becomes IMNumber
                    // and part of the expand hint path.
                    offlineUser = match.Groups[1].Value;

					// found offline user
					Profile profile = new Profile();
					profile.AbstractionLevel = (int) KeyAbstractionLevelType.Profile;
					profile.DatabasePath = databasePathFull;
					profile.ExpandHintPath = MakeExpandHintPath(databaseFile, Messenger.Sim, offlineUser);
					profile.IMNumber = offlineUser;
					profile.Parent = this.topLevel;
					// The profile is attached before the yield. A consumer that stops early keeps
					// only the profiles seen so far, and enumerating twice adds each profile
					// twice.
					this.topLevel.Children.Add(profile);

                    yield return profile;
                }
            }
        }
    }
}
