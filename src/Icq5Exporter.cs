using System;
using System.IO;
using System.Security;

using QQAnalyzer;

/// <summary>
/// XML in the shape of an ICQ 5 history file (SingleIcq5HistoryFile): a root with its version and an event
/// per message, its time in seconds since 1970 (UTC). The shape holds no contacts: one file holds the events
/// of all the contacts written into it.
/// </summary>
internal sealed class Icq5Exporter : BaseHistoryExporter
{
    #region Properties
    protected override string DefaultExtension { get { return "xml"; } }
    #endregion

    #region Methods

    protected override void GenerateHeader(StreamWriter writer, Profile profile)
    {
        writer.WriteLine("<?xml version=\"1.0\" encoding=\"{0}\"?>", writer.Encoding.WebName);
        writer.WriteLine("<root>");
        writer.WriteLine("  <version>1</version>");
    }

    protected override void GenerateContactHeader(StreamWriter writer, Contact contact)
    {
    }

    protected override void GenerateMessage(StreamWriter writer, Message message)
    {
        long time = (long)(message.DateTime.AddHours(exportHistoryOptions.HoursToAdd).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        writer.WriteLine(
            "  <event><type>MSG</type><incoming>{0}</incoming><time>{1}</time><text>{2}</text></event>",
            message.Sent ? "no" : "yes",
            time,
            SecurityElement.Escape(message.Text));
    }

    protected override void GenerateFooter(StreamWriter writer, Profile profile)
    {
        writer.WriteLine("</root>");
    }
    #endregion
}
