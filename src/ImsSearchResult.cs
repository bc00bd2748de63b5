/*
 * Pairs a found profile with the empirics that matched it and any warnings; the shorter
 * constructors build the profile from a UIN alone.
 */
using System.Collections.Generic;

internal sealed class ImsSearchResult
{
    public ImsSearchResult(Profile profile, IList<string> empiricsUsed, IList<string> warnings)
    {
        Profile = profile;
        // Both lists are copied, so later changes to the caller's lists do not reach this result.
        EmpiricsUsed = new List<string>(empiricsUsed);
        Warnings = new List<string>(warnings);
    }

    public ImsSearchResult(string uin, string foundIn)
        : this(new Profile { Uin = uin }, new string[] { foundIn }, new string[0])
    {
    }

    public ImsSearchResult(string uin)
        : this(new Profile { Uin = uin }, new string[0], new string[0])
    {
    }

    public readonly Profile Profile;
    public readonly IList<string> EmpiricsUsed;
    public readonly IList<string> Warnings;        
}
