/// <summary>
/// Extraction state of a profile's history, from not started to failed.
/// </summary>
internal enum ProfileHistoryStatus
{
    NotExtracted,
    Success,
    Errors,
    Failed,
    Extracting
}
