using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Microsoft.Win32;

using QQAnalyzer;

/// <summary>
/// Analyzer of ICQ 6: each ICQ\&lt;uin&gt;\Messages.mdb under the application data folder is a profile.
/// </summary>
/// <remarks>
/// Messages.mdb is read as UTF-8 text, one record a line, its fields split by tabs: the contact's uin,
/// "1" where the profile's owner sent it (else "0"), the time in seconds since 1970 (UTC), the record's
/// kind and its value. The RawText records are the messages, in HTML: an image &lt;img src="file"&gt;
/// becomes [Image: file], a &lt;sendfile name="file"&gt; [File sent: file], a &lt;receivefile name="file"&gt;
/// [File received: file]; the other tags are dropped. Records of other kinds are skipped.
/// </remarks>
internal sealed class Icq6Analyzer : BaseAnalyzer
{
    #region Constants

    private const string icqSubDirectory = "ICQ";

    private const string messagesDatabaseName = "Messages.mdb";
    private const string messagesDatabaseExtension = "mdb";

    private const string textIndicator = "RawText";
    #endregion

    #region Fields
    private static RegexOptions regexOptions;
    private static Regex htmlRegex;
    private string imageRegexExp;
    private Regex sendFileRegex;
    private Regex receiveFileRegex;

    private readonly string empiricTwo;

    private readonly List<string> searchEmpirics;
    #endregion

    #region Constructors

    static Icq6Analyzer()
    {
        Icq6Analyzer.regexOptions = RegexOptions.IgnoreCase;
        Icq6Analyzer.htmlRegex = new Regex("<[^>]*>", Icq6Analyzer.regexOptions);
    }

    public Icq6Analyzer()
    {
        this.imageRegexExp = @"<img[^>]*\ssrc=""(?<file>[^""]*)""[^>]*>";
        this.sendFileRegex = new Regex(@"<sendfile[^>]*\sname=""(?<file>[^""]*)""[^>]*>", Icq6Analyzer.regexOptions);
        this.receiveFileRegex = new Regex(@"<receivefile[^>]*\sname=""(?<file>[^""]*)""[^>]*>", Icq6Analyzer.regexOptions);

        this.empiricTwo = Icq6Analyzer.messagesDatabaseName;
        this.searchEmpirics = new List<string>(new string[] { this.empiricTwo });
    }
    #endregion

    #region Properties

    public override MessengerType MessengerType
    {
        get { return MessengerType.Icq6; }
    }
    #endregion

    #region Methods

    public override History GetHistory(Profile profile)
    {
        string databasePath = (string)profile.Config[Icq6Analyzer.messagesDatabaseName];
        History history = new History(profile.Uin);

        Logger.Instance().Trace(string.Format("About to extract history for profile {0} from {1}", profile.Uin, databasePath));

        foreach (string line in File.ReadAllLines(databasePath))
        {
            string[] fields = line.Split(new char[] { '\t' }, 5);

            if ((fields.Length == 5) && (fields[3] == Icq6Analyzer.textIndicator))
            {
                Contact contact = history.GetContactByUin(fields[0]);

                if (contact == null)
                {
                    contact = new Contact(this.MessengerType, fields[0], fields[0], string.Empty, fields[0]);
                    history.Contacts.Add(contact);
                }

                contact.Messages.Add(new Message(fields[0], profile.Uin, fields[1] == "1",
                    this.ConvertUnixTimeStampToDateTime(long.Parse(fields[2])), this.GetText(fields[4]), false));
            }
        }

        Logger.Instance().Info(string.Format("Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

        return history;
    }

    public override IEnumerable<Profile> GetInstalledProfiles()
    {
        string icqFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Icq6Analyzer.icqSubDirectory);

        if (Directory.Exists(icqFolder))
        {
            foreach (string profileFolder in Directory.GetDirectories(icqFolder))
            {
                string databasePath = Path.Combine(profileFolder, Icq6Analyzer.messagesDatabaseName);

                if (this.PathLooksLikeProfile(databasePath))
                {
                    yield return this.CreateProfile(databasePath);
                }
            }
        }
        else
        {
            Logger.Instance().Warning("Folder doesn't exist: " + icqFolder);
        }
    }

    public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
    {
        foreach (string databasePath in Directory.GetFiles(folderToSearch, this.empiricTwo, SearchOption.AllDirectories))
        {
            yield return new ImsSearchResult(this.CreateProfile(databasePath), this.searchEmpirics, new string[0]);
        }
    }

    public override bool ProfileIsFolder()
    {
        return false;
    }

    public override bool PathLooksLikeProfile(string profilePath)
    {
        return File.Exists(profilePath)
            && string.Equals(Path.GetFileName(profilePath), Icq6Analyzer.messagesDatabaseName, StringComparison.OrdinalIgnoreCase);
    }

    public override string ProfileExtension()
    {
        return Icq6Analyzer.messagesDatabaseExtension;
    }

    /// <summary>
    /// Profile of the Messages.mdb file: its folder is named by the uin.
    /// </summary>
    private Profile CreateProfile(string databasePath)
    {
        Profile profile = new Profile(this.MessengerType);
        profile.Uin = Path.GetFileName(Path.GetDirectoryName(databasePath));
        profile.Config.Add(Icq6Analyzer.messagesDatabaseName, databasePath);

        Logger.Instance().Trace(string.Format("Found profile {0} in {1}", profile.Uin, databasePath));

        return profile;
    }

    /// <summary>
    /// Plain text of a RawText record's HTML.
    /// </summary>
    private string GetText(string rawText)
    {
        string text = Regex.Replace(rawText, this.imageRegexExp, "[Image: ${file}]", Icq6Analyzer.regexOptions);
        text = this.sendFileRegex.Replace(text, "[File sent: ${file}]");
        text = this.receiveFileRegex.Replace(text, "[File received: ${file}]");

        return WebUtility.HtmlDecode(Icq6Analyzer.htmlRegex.Replace(text, string.Empty));
    }
    #endregion
}
