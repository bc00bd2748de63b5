using QQAnalyzer;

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

    #region Properties
    protected override string DefaultExtension { get; }
    #endregion
}
