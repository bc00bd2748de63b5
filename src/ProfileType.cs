/// <summary>
/// Whether a profile was installed, found by search or opened directly.
/// </summary>
internal enum ProfileType
{
    InstalledProfile,
    FoundProfile,
    OpenedProfile
}
