/*
 * Locates old ICQ history through a registry key and a search for .dat files, then reads it
 * through a native library. The constants and search fields decide which files count as
 * candidates. The native imports work through an integer handle: each Extract call returns an int,
 * and every other import takes an int instance id to step through messages and contacts, check the
 * end-of-history flag, and poll progress.
 * Installed profiles lie under any folder that a value of the DefaultPrefs key names; a profile is
 * its <uin>.dat file, read through its .idx index where one lies beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage", Justification = "It's ok we've read the documentation carefully")]
    internal sealed class OldIcqAnalyzer : BaseAnalyzer
    {
        private const string mirabilisRegistryKeyName = @"Software\Mirabilis\ICQ\DefaultPrefs";

        private const string extensionToFind = "dat";

        private const int minDatFileSize = 2001;

        private const string exceptionString = "tmp";

        private const string indexExtension = "idx";

        private readonly string searchMask;

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly string empiricThree;

        private readonly List<string> searchEmpirics;

        #region Ctor & Dtor...
        public OldIcqAnalyzer()
        {
            this.searchMask = string.Format("*.{0}", OldIcqAnalyzer.extensionToFind);
            this.empiricOne = string.Format("File extension is .{0}", OldIcqAnalyzer.extensionToFind);
            this.empiricTwo = string.Format("File size is {0} bytes or more", OldIcqAnalyzer.minDatFileSize);
            this.empiricThree = string.Format("File name doesn't contain '{0}'", OldIcqAnalyzer.exceptionString);
            this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo, this.empiricThree });
        }
        #endregion

        #region Interfaces implementations...

        #region History GetHistory(...
        public override History GetHistory(Profile profile)
        {
            string datFile = (string)profile.Config[OldIcqAnalyzer.extensionToFind];

            if (!this.PathLooksLikeProfile(datFile))
            {
                Logger.Instance().Warning(string.Format("History file {0} doesn't exist.", datFile));

                return null;
            }
            int extractorId = File.Exists(Path.ChangeExtension(datFile, OldIcqAnalyzer.indexExtension))
                ? OldIcqAnalyzer.ExtractOldIcqUsingIndex(datFile)
                : OldIcqAnalyzer.ExtractOldIcqUsingDat(datFile);
            History history = new History(profile.Uin);
            uint uin;
            string firstName, lastName, nickName, text;
            bool sent, deleted;
            int time, messageType;

            while (OldIcqAnalyzer.GetNextContact(extractorId, out uin, out firstName, out lastName, out nickName))
            {
                history.Contacts.Add(new Contact(this.MessengerType, uin.ToString(), string.Format("{0}_{1}", profile.Uin, uin), firstName, lastName, nickName));
            }
            while (OldIcqAnalyzer.GetNextMessage(extractorId, out uin, out sent, out time, out text, out deleted, out messageType)
                && !OldIcqAnalyzer.HistoryEndReached(extractorId))
            {
                Contact contact = history.GetContactByUin(uin.ToString());

                if (contact == null)
                {
                    contact = new Contact(this.MessengerType, uin.ToString(), Contact.NotInListDisplayName, string.Empty, string.Format("{0}_{1}", profile.Uin, uin));
                    history.Contacts.Add(contact);
                }
                contact.Messages.Add(new Message(contact.Uin, profile.Uin, sent, this.ConvertUnixTimeStampToDateTime(time), text, deleted));
                this.ReportProgress(profile.Uin, OldIcqAnalyzer.GetProgress(extractorId));
            }
            OldIcqAnalyzer.FlushHistoryEndFlag(extractorId);

            Logger.Instance().Info(string.Format(
                "Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }
        #endregion

        #region IEnumerable<Profile> GetInstalledProfiles()...
        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            RegistryKey prefsKey = Registry.CurrentUser.OpenSubKey(OldIcqAnalyzer.mirabilisRegistryKeyName);

            if (prefsKey == null)
            {
                Logger.Instance().Info(string.Format("{0} registry key is empty.", OldIcqAnalyzer.mirabilisRegistryKeyName));
                yield break;
            }
            foreach (string valueName in prefsKey.GetValueNames())
            {
                string folder = prefsKey.GetValue(valueName) as string;

                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    foreach (Profile profile in this.FindProfiles(folder))
                    {
                        yield return profile;
                    }
                }
            }
        }
        #endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            foreach (Profile profile in this.FindProfiles(folderToSearch))
            {
                yield return new ImsSearchResult(profile, this.searchEmpirics, new string[0]);
            }
        }
        #endregion

        #region MessengerType MessengerType
        public override MessengerType MessengerType
        {
            get { return MessengerType.IcqOld; }
        }
        #endregion

        #region bool PathLooksLikeProfile(...
        public override bool PathLooksLikeProfile(string profilePath)
        {
            if (!File.Exists(profilePath))
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(profilePath);

            return string.Equals(fileInfo.Extension, "." + OldIcqAnalyzer.extensionToFind, StringComparison.OrdinalIgnoreCase)
                && fileInfo.Length >= OldIcqAnalyzer.minDatFileSize
                && (-1 == fileInfo.Name.IndexOf(OldIcqAnalyzer.exceptionString, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        #region bool ProfileIsFolder()...
        public override bool ProfileIsFolder()
        {
            return false;
        }
        #endregion

        #region string ProfileExtension()...
        public override string ProfileExtension()
        {
            return OldIcqAnalyzer.extensionToFind;
        }
        #endregion
        #endregion

        #region Inner logic...
        private IEnumerable<Profile> FindProfiles(string folder)
        {
            foreach (string datFile in Directory.GetFiles(folder, this.searchMask, SearchOption.AllDirectories))
            {
                if (this.PathLooksLikeProfile(datFile))
                {
                    Profile profile = new Profile(this.MessengerType);
                    profile.Uin = Path.GetFileNameWithoutExtension(datFile);
                    profile.Config.Add(OldIcqAnalyzer.extensionToFind, datFile);
                    Logger.Instance().Trace(string.Format("Found profile {0} in file {1}", profile.Uin, datFile));

                    yield return profile;
                }
            }
        }
        #endregion

        #region

        [DllImport("Unmanaged.dll")]
        public static extern int ExtractOldIcqUsingIndex(string datFileName);

        [DllImport("Unmanaged.dll")]
        public static extern int ExtractOldIcqUsingDat(string datFileName);

        [DllImport("Unmanaged.dll")]
        public static extern bool GetNextMessage(int helperInstanceId,
            out uint uin, out bool bSent, out int time, out string text, out bool bDeleted, out int messageType);

        [DllImport("Unmanaged.dll")]
        public static extern bool GetNextContact(int helperInstanceId, out uint uin,
            out string firstName, out string lastName, out string nickName);

        [DllImport("Unmanaged.dll")]
        public static extern bool HistoryEndReached(int extractorInstanceId);

        [DllImport("Unmanaged.dll")]
        public static extern void FlushHistoryEndFlag(int extractorInstanceId);

        [DllImport("Unmanaged.dll")]
        public static extern int GetProgress(int extractorInstanceId);

        #endregion
    }
}
