/*
 * ICQ 2003b keeps a folder for each profile, <ICQPath>\2003b\<uin>, with the Users and Messages
 * .fpt files; the native library reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;

using QQAnalyzer;

using IM_Analyzer.Analyzers;

internal sealed class Icq2003bAnalyzer : BaseAnalyzer
{
    #region Constants

    private const string mirabilisRegistryKeyName = @"Software\Mirabilis\ICQ";
    private const string historyKeyName = "ICQPath";
    private const string historySubdirName = "2003b";
    private const string contactsFilePrefix = "Users";
    private const string historyFilePrefix = "Messages";
    private const string fileExtension = "fpt";
    #endregion

    #region Imports

    /// <summary>
    /// Returns the id that GetHistory passes to every other import below.
    /// </summary>
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static extern int ExtractIcq2003(string historyFilePath, string contactsFilePath);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool HistoryEndReached(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern int GetProgress(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern void FlushHistoryEndFlag(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool GetNextMessage(int helperInstanceId, out uint uin, out bool bSent, out int time, out string text, out bool bDeleted, out int messageType);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool GetNextContact(int helperInstanceId, out uint uin, out string firstName, out string lastName, out string nickName);
    #endregion

    #region Fields

    /// <summary>
    /// empiricOne is Users.fpt, empiricTwo is Messages.fpt and empiricThree is 2003b.
    /// searchEmpirics keeps that order, so GetRange(0, 2) takes just the two file names.
    /// </summary>
    private readonly string empiricOne;
    private readonly string empiricTwo;
    private readonly string empiricThree;

    private readonly List<string> searchEmpirics;
    #endregion

    #region Constructors

    public Icq2003bAnalyzer()
    {
        this.empiricOne = string.Format("{0}.{1}", contactsFilePrefix, fileExtension);
        this.empiricTwo = string.Format("{0}.{1}", historyFilePrefix, fileExtension);
        this.empiricThree = historySubdirName;
        this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo, this.empiricThree });
    }
    #endregion

    #region ImAnalyzer Members

    public override History GetHistory(Profile profile)
    {
        // The key is the same historySubdirName that GetInstalledProfiles and SearchProfiles pass
        // to CreateProfile together with the folder.
        string folder = (string)profile.Config[historySubdirName];

        // If the folder has lost either .fpt file, the method returns null rather than an empty
        // history.
        if (!this.PathLooksLikeProfile(folder))
        {
            Logger.Instance().Warning(string.Format("Folder {0} holds no history files.", folder));

            return null;
        }
        // The history file is passed first and the contacts file second, the reverse of the
        // empirics order.
        int extractorId = ExtractIcq2003(Path.Combine(folder, this.empiricTwo), Path.Combine(folder, this.empiricOne));
        History history = new History(profile.Uin);
        uint uin;
        string firstName, lastName, nickName, text;
        bool sent, deleted;
        int time, messageType;

        // All contacts are read before any message, so messages find their listed contacts. Each
        // contact is built with the string "<profile uin>_<contact uin>", for example "1000_2000".
        while (GetNextContact(extractorId, out uin, out firstName, out lastName, out nickName))
        {
            history.Contacts.Add(new Contact(this.MessengerType, uin.ToString(), string.Format("{0}_{1}", profile.Uin, uin), firstName, lastName, nickName));
        }
        // Each test calls GetNextMessage before HistoryEndReached, and the loop ends as soon as
        // either of them stops it.
        while (GetNextMessage(extractorId, out uin, out sent, out time, out text, out deleted, out messageType)
            && !HistoryEndReached(extractorId))
        {
            Contact contact = history.GetContactByUin(uin.ToString());

            // A sender missing from Users.fpt gets a contact with NotInListDisplayName, added at
            // the end of the list.
            if (contact == null)
            {
                contact = new Contact(this.MessengerType, uin.ToString(), Contact.NotInListDisplayName, string.Empty, string.Format("{0}_{1}", profile.Uin, uin));
                history.Contacts.Add(contact);
            }
            contact.Messages.Add(new Message(contact.Uin, profile.Uin, sent, this.ConvertUnixTimeStampToDateTime(time), text, deleted));
            // Progress is reported after every message, using the native library's value for this
            // extractor.
            this.ReportProgress(profile.Uin, GetProgress(extractorId));
        }
        // Called once the loop has ended, whichever test stopped it.
        FlushHistoryEndFlag(extractorId);

        Logger.Instance().Info(string.Format("Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

        return history;
    }

    public override IEnumerable<Profile> GetInstalledProfiles()
    {
        RegistryKey icqKey = Registry.CurrentUser.OpenSubKey(mirabilisRegistryKeyName);
        // A missing key, or an ICQPath value that is not a string, gives null.
        string icqPath = icqKey == null ? null : icqKey.GetValue(historyKeyName) as string;

        // Nothing is yielded unless ICQPath names a folder that has a 2003b subfolder.
        if (string.IsNullOrEmpty(icqPath) || !Directory.Exists(Path.Combine(icqPath, historySubdirName)))
        {
            Logger.Instance().Info(string.Format("No {0} folder is named in {1}.", historySubdirName, mirabilisRegistryKeyName));
            yield break;
        }
        foreach (string folder in Directory.GetDirectories(Path.Combine(icqPath, historySubdirName)))
        {
            if (this.PathLooksLikeProfile(folder))
            {
                yield return this.CreateProfile(historySubdirName, folder);
            }
        }
    }

    public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
    {
        // Profiles are found through Users.fpt at any depth; PathLooksLikeProfile then also
        // requires Messages.fpt beside it.
        foreach (string usersFile in Directory.GetFiles(folderToSearch, this.empiricOne, SearchOption.AllDirectories))
        {
            string folder = Path.GetDirectoryName(usersFile);

            if (this.PathLooksLikeProfile(folder))
            {
                // For example, ...\2003b\1000\Users.fpt has the parent 2003b, so all three
                // empirics are reported; anywhere else only the two file names are.
                bool inHistoryFolder = string.Equals(Path.GetFileName(Path.GetDirectoryName(folder)), historySubdirName, StringComparison.OrdinalIgnoreCase);

                yield return new ImsSearchResult(this.CreateProfile(historySubdirName, folder), inHistoryFolder ? this.searchEmpirics : this.searchEmpirics.GetRange(0, 2), new string[0]);
            }
        }
    }

    public override MessengerType MessengerType
    {
        get { return MessengerType.Icq2003b; }
    }

    public override bool PathLooksLikeProfile(string profilePath)
    {
        return Directory.Exists(profilePath)
            && File.Exists(Path.Combine(profilePath, this.empiricOne))
            && File.Exists(Path.Combine(profilePath, this.empiricTwo));
    }

    public override bool ProfileIsFolder()
    {
        return true;
    }
    #endregion
}
