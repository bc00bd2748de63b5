using System.Collections.Generic;

internal sealed class ImsSearchResult
{
    public ImsSearchResult(Profile profile, IList<string> empiricsUsed, IList<string> warnings)
    {
        Profile = profile;
        EmpiricsUsed = new List<string>(empiricsUsed);
        Warnings = new List<string>(warnings);
    }

    public readonly Profile Profile;
    public readonly IList<string> EmpiricsUsed;
    public readonly IList<string> Warnings;        
}
