/*
 * OLE DB does not run on Mono, so messages.qdb is read as a SQLite database. Each <uin> folder of
 * ICQ Lite in the application data folder that holds messages.qdb is the profile of that uin. The
 * contact of a message is the participant of its participantsHash who is not the profile owner, a
 * message from the owner is sent, and the column at datetimeColumnIndex holds a date and time as
 * text. An SMS whose contact id holds smsMessageIdPart is written with the number before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using QQAnalyzer;

internal class Icq6LiteAnalyzer : BaseAnalyzer
{
    #region Constants	

    private const string databaseFileName = "messages.qdb";

    private const string messagesTableName = "Messages";
    private const string fromUinColumnName = "fromUser";
    private const string textColumnName = "subject";

    public const string smsMessageFormat = "[SMS]: {0}";
    public const string smsMessageFormatLong = "[SMS ({0})]: {1}";

    public const string smsMessageIdPart = "#ext";
    public const string sms = "SMS";
    /// <summary>
    /// In Messages, the date and time is read by index 6 and the type by index 3, while the other
    /// columns are read by name.
    /// </summary>
    private const int datetimeColumnIndex = 6;
    private const string participantHashUinColumnName = "participantsHash";

    private const int typeColumnIndex = 3;
    /// <summary>
    /// GetHistory treats a type value of 400 as an SMS.
    /// </summary>
    private const int smsMessageType = 400;

    private const string contactsTableName = "Users";
    private const string uinColumnName = "userId";
    private const string nickColumnName = "name";

    private const string hashTableName = "Participants";
    private const string hashUinColumnName = "userId";
    private const string hashColumnName = "participantsHash";
    #endregion

    #region Fields
    private readonly List<string> searchEmpirics;
    private static readonly string empiricOne;
    private static readonly string empiricTwo;
    #endregion

    #region Constructors
    static Icq6LiteAnalyzer()
    {
        // empiricTwo is also the folder that GetInstalledProfiles looks for under the application
        // data folder.
        empiricOne = databaseFileName;
        empiricTwo = "ICQ Lite";
    }

    public Icq6LiteAnalyzer()
    {
        searchEmpirics = new List<string>(new string[] { empiricOne, empiricTwo });
    }
    #endregion

    #region Properties
    public override MessengerType MessengerType
    {
        get { return MessengerType.IcqLite; }
    }
    #endregion

    #region Methods
    public override History GetHistory(Profile profile)
    {
        string databasePath = (string)profile.Config[databaseFileName];

        // A file that no longer exists, or a name other than messages.qdb, gives null rather than
        // an empty history.
        if (!PathLooksLikeProfile(databasePath))
        {
            Logger.Instance().Warning(string.Format("ICQ Lite database doesn't exist: {0}", databasePath));
            return null;
        }

        History history = new History(profile.Uin);
        // The connection string holds only the Data Source, and the base ReadDatabase opens it for
        // each query.
        string connectionString = "Data Source=" + databasePath;
        Dictionary<string, string> names = new Dictionary<string, string>();
        Dictionary<string, string> contactUins = new Dictionary<string, string>();

        foreach (IDataRecord row in ReadDatabase(connectionString, string.Format("SELECT {0}, {1} FROM {2}", uinColumnName, nickColumnName, contactsTableName)))
        {
            // A later row for the same user id overwrites the earlier name.
            names[Convert.ToString(row[0])] = Convert.ToString(row[1]);
        }

        // profile.Uin is passed for @uin, so only the owner's partners are kept. For each hash,
        // the last row read wins, so in a group with several partners only one of them is kept.
        foreach (IDataRecord row in ReadDatabase(connectionString, string.Format("SELECT {0}, {1} FROM {2} WHERE {1} <> @uin", hashColumnName, hashUinColumnName, hashTableName), profile.Uin))
        {
            contactUins[Convert.ToString(row[0])] = Convert.ToString(row[1]);
        }

        foreach (IDataRecord row in ReadDatabase(connectionString, string.Format("SELECT * FROM {0}", messagesTableName)))
        {
            string fromUin = Convert.ToString(row[fromUinColumnName]);
            string contactUin;
            string name;

            // A hash with no partner row falls back to the sender, so a message the owner sent
            // lands on a contact with the owner's uin.
            if (!contactUins.TryGetValue(Convert.ToString(row[participantHashUinColumnName]), out contactUin))
            {
                contactUin = fromUin;
            }

            Contact contact = history.GetContactByUin(contactUin);

            if (contact == null)
            {
                // The contact's name comes from Users, or else the uin itself.
                contact = new Contact(MessengerType, contactUin, names.TryGetValue(contactUin, out name) ? name : contactUin, string.Empty, contactUin);
                history.Contacts.Add(contact);
            }

            string text = Convert.ToString(row[textColumnName]);

            // An SMS to "+123#ext1" becomes "[SMS (+123)]: text". When "#ext" is missing or starts
            // the id, the text becomes "[SMS]: text".
            if (Convert.ToInt32(row[typeColumnIndex]) == smsMessageType)
            {
                int idPart = contactUin.IndexOf(smsMessageIdPart);
                text = idPart > 0 ? string.Format(smsMessageFormatLong, contactUin.Substring(0, idPart), text) : string.Format(smsMessageFormat, text);
            }

            // A message is sent when its sender is the profile owner. Convert.ToDateTime parses a
            // text value using the current culture.
            contact.Messages.Add(new Message(contactUin, profile.Uin, fromUin == profile.Uin, Convert.ToDateTime(row[datetimeColumnIndex]), text, false));
        }

        return history;
    }

    public override IEnumerable<Profile> GetInstalledProfiles()
    {
        string icqLiteFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), empiricTwo);

        if (!Directory.Exists(icqLiteFolder))
        {
            Logger.Instance().Info(string.Format("Folder doesn't exist: {0}", icqLiteFolder));
            return new Profile[0];
        }

        // Reuses SearchProfiles over the ICQ Lite folder and keeps only the found profiles.
        return SearchProfiles(icqLiteFolder).Select(found => found.Profile);
    }

    public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
    {
        return SearchProfileFiles(folderToSearch, databaseFileName, searchEmpirics);
    }

    public override bool ProfileIsFolder()
    {
        return false;
    }

    public override bool PathLooksLikeProfile(string profilePath)
    {
        return File.Exists(profilePath) && string.Equals(Path.GetFileName(profilePath), databaseFileName, StringComparison.OrdinalIgnoreCase);
    }

    public override string ProfileExtension()
    {
        // Path.GetExtension returns ".qdb", with the dot.
        return Path.GetExtension(databaseFileName);
    }
    #endregion
}
