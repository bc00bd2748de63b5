/*
 * Reads a profile folder in two passes. First the .fb files give the listed contacts; then every
 * .xml file in the folder and in its UnreadMsg subfolder is deserialized with XmlSerializer, and
 * its events become one contact's messages. historyFilesCount and currentHistoryFile are reset by
 * each GetHistory call and give the progress percentage. GetHistory reads the folder from Config
 * under the same key that is passed to CreateProfile.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;

using QQAnalyzer;

using IM_Analyzer.Analyzers;

/// <summary>
/// Analyzer of ICQ Lite 4 and ICQ 5: each folder under ICQLite\HistoryDB, below the folder that the App Paths
/// key's Path (HKEY_LOCAL_MACHINE) names, that holds a contacts file is a profile, named by its uin.
/// </summary>
/// <remarks>
/// A profile folder holds .fb contacts files, one contact a line as "uin=nick", and one .xml history
/// file a contact, named by the contact's uin, as SingleIcq5HistoryFile reads it (time in seconds since
/// 1970, UTC); its UnreadMsg folder holds the unread messages in files of the same kind.
/// </remarks>
internal sealed class Icq4_5Analyzer : BaseAnalyzer
{
    #region Constants

    private const string historySubDirectory = @"ICQLite\HistoryDB";
    private const string folderRegistryKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ICQLite.exe";
    private const string pathKeyName = "Path";

    private const string unreadMsgFolder = "UnreadMsg";

    private const string contactsFileExtension = "fb";
    private const string historyFileExtension = "xml";

    #endregion

    #region Fields

    private readonly string icq5HistoryFileSearchMask;
    private int historyFilesCount;
    private int currentHistoryFile;

    private readonly string empiricOne;
    private readonly string empiricTwo;
    private readonly string empiricFour;
    private readonly string empiricThree;

    private readonly List<string> searchEmpirics;
    #endregion

    #region Constructors

    public Icq4_5Analyzer()
    {
        this.icq5HistoryFileSearchMask = string.Format("*.{0}", Icq4_5Analyzer.historyFileExtension);

        // empiricOne is HistoryDB, the last part of ICQLite\HistoryDB; empiricThree is *.fb and
        // empiricFour is *.xml.
        this.empiricOne = Path.GetFileName(Icq4_5Analyzer.historySubDirectory);
        this.empiricTwo = Icq4_5Analyzer.unreadMsgFolder;
        this.empiricThree = string.Format("*.{0}", Icq4_5Analyzer.contactsFileExtension);
        this.empiricFour = this.icq5HistoryFileSearchMask;

        this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo, this.empiricThree, this.empiricFour });
    }
    #endregion

    #region Properties

    public override MessengerType MessengerType
    {
        get { return MessengerType.Icq4_5; }
    }
    #endregion

    #region Methods

    public override History GetHistory(Profile profile)
    {
        string profileFolder = (string)profile.Config[Icq4_5Analyzer.historySubDirectory];
        History history = new History(profile.Uin);

        Logger.Instance().Trace(string.Format("About to extract history for profile {0} from {1}", profile.Uin, profileFolder));

        foreach (string contactsFile in Directory.GetFiles(profileFolder, this.empiricThree))
        {
            foreach (string line in File.ReadAllLines(contactsFile))
            {
                // The line is split at its first '=' only, so "1000=a=b" gives uin 1000 and nick
                // "a=b". Lines without '=' are skipped.
                string[] uinAndNick = line.Split(new char[] { '=' }, 2);

                // Across all .fb files, the first entry for a uin wins.
                if ((uinAndNick.Length == 2) && (history.GetContactByUin(uinAndNick[0]) == null))
                {
                    history.Contacts.Add(new Contact(this.MessengerType, uinAndNick[0], uinAndNick[1], string.Empty, uinAndNick[0]));
                }
            }
        }

        // Unread files are added after the read ones, so a contact's unread messages follow its
        // stored history.
        List<string> historyFiles = new List<string>(Directory.GetFiles(profileFolder, this.icq5HistoryFileSearchMask));
        string unreadFolder = Path.Combine(profileFolder, Icq4_5Analyzer.unreadMsgFolder);

        if (Directory.Exists(unreadFolder))
        {
            historyFiles.AddRange(Directory.GetFiles(unreadFolder, this.icq5HistoryFileSearchMask));
        }

        this.historyFilesCount = historyFiles.Count;
        this.currentHistoryFile = 0;
        XmlSerializer serializer = new XmlSerializer(typeof(SingleIcq5HistoryFile));

        foreach (string historyFile in historyFiles)
        {
            // The file name is the contact's uin. A file whose uin is in no contacts file gets a
            // contact named by that uin.
            string contactUin = Path.GetFileNameWithoutExtension(historyFile);
            Contact contact = history.GetContactByUin(contactUin);

            if (contact == null)
            {
                contact = new Contact(this.MessengerType, contactUin, contactUin, string.Empty, contactUin);
                history.Contacts.Add(contact);
            }

            SingleIcq5HistoryFile dialog;

            using (Stream stream = File.OpenRead(historyFile))
            {
                // A file that does not match the SingleIcq5HistoryFile shape makes Deserialize
                // throw InvalidOperationException, which stops the extraction.
                dialog = (SingleIcq5HistoryFile)serializer.Deserialize(stream);
            }

            // A file with no events adds no messages.
            foreach (SingleIcq5Event icqEvent in dialog.events ?? new SingleIcq5Event[0])
            {
                // An event counts as sent unless incoming is exactly "yes", so "Yes" or a missing
                // value both mean sent.
                contact.Messages.Add(new Message(contactUin, profile.Uin, icqEvent.incoming != "yes",
                    this.ConvertUnixTimeStampToDateTime(icqEvent.time), icqEvent.text, false));
            }

            this.currentHistoryFile++;
            // Integer percent: file 3 of 8 gives 300 / 8 = 37. The count is at least 1 here,
            // because the loop body is running.
            this.ReportProgress("Reading history files", this.currentHistoryFile * 100 / this.historyFilesCount);
        }

        Logger.Instance().Info(string.Format("Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

        return history;
    }

    public override IEnumerable<Profile> GetInstalledProfiles()
    {
        RegistryKey folderKey = Registry.LocalMachine.OpenSubKey(Icq4_5Analyzer.folderRegistryKeyName);
        // A missing key, or a Path value that is not a string, gives null.
        string icqFolder = (folderKey == null) ? null : folderKey.GetValue(Icq4_5Analyzer.pathKeyName) as string;

        if (icqFolder == null)
        {
            Logger.Instance().Info(string.Format("{0} registry key has no {1}.", Icq4_5Analyzer.folderRegistryKeyName, Icq4_5Analyzer.pathKeyName));
            yield break;
        }

        string historyFolder = Path.Combine(icqFolder, Icq4_5Analyzer.historySubDirectory);

        if (Directory.Exists(historyFolder))
        {
            foreach (string profileFolder in Directory.GetDirectories(historyFolder))
            {
                if (this.PathLooksLikeProfile(profileFolder))
                {
                    yield return this.CreateProfile(Icq4_5Analyzer.historySubDirectory, profileFolder);
                }
            }
        }
        else
        {
            Logger.Instance().Warning("Folder doesn't exist: " + historyFolder);
        }
    }

    public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
    {
        // Every folder at any depth that holds an .fb file counts, and each is reported with all
        // four empirics.
        foreach (string folder in Directory.GetDirectories(folderToSearch, "*", SearchOption.AllDirectories))
        {
            if (this.PathLooksLikeProfile(folder))
            {
                yield return new ImsSearchResult(this.CreateProfile(Icq4_5Analyzer.historySubDirectory, folder), this.searchEmpirics, new string[0]);
            }
        }
    }

    public override bool ProfileIsFolder()
    {
        return true;
    }

    /// <summary>
    /// A profile folder holds a contacts file.
    /// </summary>
    public override bool PathLooksLikeProfile(string profilePath)
    {
        return Directory.Exists(profilePath) && (Directory.GetFiles(profilePath, this.empiricThree).Length > 0);
    }
    #endregion
}
