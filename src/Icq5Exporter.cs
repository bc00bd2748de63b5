using QQAnalyzer;

internal sealed class Icq5Exporter : BaseHistoryExporter
{
    #region Properties
    protected override string DefaultExtension { get; }
    #endregion
}
