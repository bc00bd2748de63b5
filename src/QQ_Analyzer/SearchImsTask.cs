/*
 * Background task named "ims searching". It runs a list of ImAnalyzer instances over folders for
 * one search guid, keeping the total folder count and the current position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QQAnalyzer;

namespace QQ_Analyzer
{
    internal sealed class SearchImsTask : BaseTask
    {
        private SearchImsOptions searchImsOptions;
        private Guid searchGuid;
        
        private int totalFolders;
        private List<ImAnalyzer> analyzerList;
        private int currentFolder;

        public SearchImsTask(SearchImsOptions searchImsOptions)
        {
            this.searchImsOptions = searchImsOptions;
            this.searchGuid = Guid.NewGuid();
        }

        public override string TaskName
        {
            get
            {
                return "ims searching";
            }
        }

        /// <summary>
        /// Key of the profiles the task finds in SearchManager.FoundIms.
        /// </summary>
        public Guid SearchGuid
        {
            get { return this.searchGuid; }
        }

        /// <summary>
        /// Runs the SearchProfiles of each chosen messenger's analyzer over each folder to search; a
        /// folder that cannot be read is logged and passed over.
        /// </summary>
        public override void RunTask()
        {
            List<ImsSearchResult> found = new List<ImsSearchResult>();
            SearchManager.Instance.FoundIms[this.searchGuid] = found;
            List<string> folders = this.GetFoldersToSearch();
            this.analyzerList = this.searchImsOptions.ImTypesToSearch.ConvertAll(SupportedIms.GetAnalyzer);
            this.totalFolders = folders.Count * this.analyzerList.Count;
            this.currentFolder = 0;

            for (int i = 0; i < this.analyzerList.Count; i++)
            {
                Messenger messenger = this.searchImsOptions.ImTypesToSearch[i];

                foreach (string folder in folders)
                {
                    Logger.Instance().Info(string.Format("Searching {0} profiles in {1}", messenger, folder));

                    try
                    {
                        foreach (ImsSearchResult result in this.analyzerList[i].SearchProfiles(folder))
                        {
                            found.Add(SearchImsTask.OfMessenger(result, messenger));
                            Logger.Instance().Info(string.Format("Found {0} profile {1}", messenger, result.Profile.Uin));
                        }
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        Logger.Instance().Warning(string.Format("Cannot search {0}: {1}", folder, ex.Message));
                    }

                    this.currentFolder++;
                    this.ReportProgress(this.TaskName, this.currentFolder * 100 / this.totalFolders);
                }
            }
        }

        public override bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck)
        {
            return keyAbstractionToCheck.KeyAbstractionType == KeyAbstractionType.MessengerDesignation;
        }

        /// <summary>
        /// Gives a found profile the type of the messenger whose analyzer found it.
        /// </summary>
        internal static ImsSearchResult OfMessenger(ImsSearchResult result, Messenger messenger)
        {
            if (result.Profile.MessengerType == messenger)
            {
                return result;
            }

            Profile profile = new Profile(messenger);
            profile.Uin = result.Profile.Uin;
            profile.NotFormattedUin = result.Profile.NotFormattedUin;

            foreach (System.Collections.DictionaryEntry entry in result.Profile.Config)
            {
                profile.Config.Add(entry.Key, entry.Value);
            }

            return new ImsSearchResult(profile, result.EmpiricsUsed, result.Warnings);
        }

        /// <summary>
        /// The selected folder, or the root of each drive of the ticked kinds.
        /// </summary>
        private List<string> GetFoldersToSearch()
        {
            List<string> folders = new List<string>();

            if (this.searchImsOptions.SearchImsOptionsType == SearchImsOptionsType.SelectedFolder)
            {
                folders.Add(this.searchImsOptions.SelectedFolder);
                return folders;
            }

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if ((drive.DriveType == DriveType.Fixed && this.searchImsOptions.SearchHardDrives)
                    || (drive.DriveType == DriveType.Removable && this.searchImsOptions.SearchRemovableDrives)
                    || (drive.DriveType == DriveType.Network && this.searchImsOptions.SearchNetworkDrives)
                    || (drive.DriveType == DriveType.CDRom && this.searchImsOptions.SearchCdRomDrives))
                {
                    folders.Add(drive.RootDirectory.FullName);
                }
            }

            return folders;
        }
    }
}
