using System.Collections.Generic;
using System.Data.OleDb;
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
    private const int datetimeColumnIndex = 6;
    private const string participantHashUinColumnName = "participantsHash";

    private const int typeColumnIndex = 3;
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
}
