/*
 * Builds every HTML fragment by taking a template text and replacing its %%NAME%% markers in turn.
 * Values that come from the history are HTML-encoded, and the link target is URI-escaped. The four
 * Generate overrides write the page header, each contact's header, each message and the footer.
 * currentProfile, currentContact, SeparateFiles, TargetFolder, mainGeneratedFile and the file
 * naming come from BaseHistoryExporter, and the header's behaviour depends on whether a contact is
 * current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

using QQAnalyzer;

/// <summary>
/// HTML from the templates embedded in the program (HtmlTemplates/*.html) and their %%NAME%% markers. A profile's
/// file lists its contacts: with one file, links to each contact's messages further down; with separate files,
/// links to the contacts' files, and the profile's file is the main one.
/// </summary>
internal sealed class HtmlExporter : BaseHistoryExporter
{
    #region Constants

    #region Nested Types
    private struct StringConstants
    {
        public const string templateMarker = "%%";
        public const string historyFileSubst = "HISTORY_FILE";
        public const string appDirSubst = "APP_DIR";
        public const string yearSubst = "YEAR";
        public const string uinSubst = "UIN";
        public const string displayNameSubst = "DISPLAYNAME";
        public const string sentReceivedSubst = "SENT_RECEIVED";
        public const string dateTimeSubst = "DATETIME";
        public const string messageSubst = "MESSAGE";
        public const string datesSubst = "DATES";
        public const string headerResource = "Header.html";
        public const string contactsHeaderResource = "ContactsHeader.html";
        public const string footerResource = "Footer.html";
        public const string contactHeaderEntryResource = "ContactHeaderEntry.html";
        public const string contactHeaderEntrySplittedResource = "ContactHeaderEntrySplitted.html";
        public const string contactMessagesHeaderResource = "ContactMessagesHeader.html";
        public const string messageResource = "Message.html";
    }
    #endregion
    #endregion

    #region Fields

    private readonly string historyFileSubst;
    private readonly string appDirSubst;
    private readonly string yearSubst;
    private readonly string uinSubst;
    private readonly string displayNameSubst;
    private readonly string sentReceivedSubst;
    private readonly string dateTimeSubst;
    private readonly string messageSubst;
    private readonly string datesSubst;
    private readonly string appDirValue;
    private readonly string headerTemplate;
    private readonly string contactsHeaderTemplate;
    private readonly string footerTemplate;
    private readonly string contactTemplate;
    private readonly string contactTemplateSplitted;
    private readonly string contactMessagesTemplate;
    private readonly string messageTemplate;
    #endregion

    #region Constructors

    public HtmlExporter()
    {
        // Each marker is built once, so Marker("UIN") gives "%%UIN%%".
        historyFileSubst = Marker(StringConstants.historyFileSubst);
        yearSubst = Marker(StringConstants.yearSubst);
        uinSubst = Marker(StringConstants.uinSubst);
        displayNameSubst = Marker(StringConstants.displayNameSubst);
        sentReceivedSubst = Marker(StringConstants.sentReceivedSubst);
        dateTimeSubst = Marker(StringConstants.dateTimeSubst);
        messageSubst = Marker(StringConstants.messageSubst);
        datesSubst = Marker(StringConstants.datesSubst);
        // All seven templates are read once per exporter and then only filled, never changed.
        headerTemplate = LoadTemplate(StringConstants.headerResource);
        contactsHeaderTemplate = LoadTemplate(StringConstants.contactsHeaderResource);
        footerTemplate = LoadTemplate(StringConstants.footerResource);
        contactTemplate = LoadTemplate(StringConstants.contactHeaderEntryResource);
        contactTemplateSplitted = LoadTemplate(StringConstants.contactHeaderEntrySplittedResource);
        contactMessagesTemplate = LoadTemplate(StringConstants.contactMessagesHeaderResource);
        messageTemplate = LoadTemplate(StringConstants.messageResource);
    }
    #endregion

    #region Properties
    protected override string DefaultExtension { get { return "html"; } }
    #endregion

    #region Methods

    protected override void GenerateHeader(StreamWriter writer, Profile profile)
    {
        // The header's DISPLAYNAME marker gets the profile's messenger type name, and UIN gets the
        // HTML-encoded profile uin.
        writer.Write(Fill(headerTemplate, uinSubst, WebUtility.HtmlEncode(profile.Uin), displayNameSubst, profile.MessengerType.ToString()));

        // The contacts list follows the header only when no contact is current; otherwise the
        // header stands alone.
        if (currentContact == null)
        {
            writer.Write(contactsHeaderTemplate);

            foreach (Contact contact in GetContacts(profile))
            {
                // Each entry's dates and link come from FillContact.
                writer.Write(FillContact(SeparateFiles ? contactTemplateSplitted : contactTemplate, contact));
            }

            if (SeparateFiles)
            {
                // GetFileName with a null contact names the profile's own file, and its full path
                // under TargetFolder is kept in mainGeneratedFile.
                mainGeneratedFile = Path.Combine(TargetFolder, GetFileName(profile, null));
            }
        }
    }

    protected override void GenerateContactHeader(StreamWriter writer, Contact contact)
    {
        writer.Write(FillContact(contactMessagesTemplate, contact));
    }

    protected override void GenerateMessage(StreamWriter writer, Message message)
    {
        // The text is encoded before newlines become <br>, so the inserted tags survive while any
        // < in the message itself is escaped. A null text gives an empty message.
        writer.Write(Fill(
            messageTemplate,
            sentReceivedSubst,
            message.Sent ? "Sent" : "Received",
            dateTimeSubst,
            WebUtility.HtmlEncode(FormatTime(message.DateTime)),
            messageSubst,
            WebUtility.HtmlEncode(message.Text ?? string.Empty).Replace("\n", "<br>\n")));
    }

    protected override void GenerateFooter(StreamWriter writer, Profile profile)
    {
        // Takes the year from the clock at export time, not from the history.
        writer.Write(Fill(footerTemplate, yearSubst, DateTime.Now.Year.ToString()));
    }

    private string FillContact(string template, Contact contact)
    {
        List<Message> messages = GetMessages(contact);
        // The span runs from the earliest to the latest message, whatever the sort order. A
        // contact without messages gets an empty string, because Min and Max throw on an empty
        // list.
        string dates = messages.Count == 0 ? string.Empty : FormatTime(messages.Min(message => message.DateTime)) + " - " + FormatTime(messages.Max(message => message.DateTime));

        // The file name is URI-escaped for the link target, so a space becomes %20; the other
        // values are HTML-encoded for the page text.
        return Fill(
            template,
            historyFileSubst,
            Uri.EscapeDataString(GetFileName(currentProfile, contact)),
            uinSubst,
            WebUtility.HtmlEncode(contact.Uin),
            displayNameSubst,
            WebUtility.HtmlEncode(contact.DisplayName),
            datesSubst,
            WebUtility.HtmlEncode(dates));
    }

    private static string Fill(string template, params string[] markersAndValues)
    {
        // Pairs are applied in order, each replacing every occurrence of its marker. A value that
        // contains a later marker is replaced in its turn, and an odd count leaves the last marker
        // without a value, which makes index i + 1 throw.
        for (int i = 0; i < markersAndValues.Length; i += 2)
        {
            template = template.Replace(markersAndValues[i], markersAndValues[i + 1]);
        }

        return template;
    }

    private static string Marker(string name)
    {
        return StringConstants.templateMarker + name + StringConstants.templateMarker;
    }

    private static string LoadTemplate(string resource)
    {
        // GetManifestResourceStream returns null for a name not embedded in the assembly, and the
        // StreamReader constructor then throws ArgumentNullException, so the exporter cannot be
        // created.
        using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)))
        {
            return reader.ReadToEnd();
        }
    }
    #endregion
}
