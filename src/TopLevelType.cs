/// <summary>
/// Kinds of top-level tree node, from installed IMs to MySpace.
/// </summary>
internal enum TopLevelType
{
    InstalledIms,
    FoundIms,
    SearchResults,
    InstalledBrowsers,
    Skype,
    MySpace
}
