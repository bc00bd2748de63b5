/*
 * Contract for one messenger's analyzer: list installed profiles, search folders, test paths and
 * read a profile's history, reporting progress.
 */
using System.Collections.Generic;

internal interface ImAnalyzer : IObservableProgress
{
    History GetHistory(Profile profile);
    IEnumerable<Profile> GetInstalledProfiles();
    IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch);
    bool ProfileIsFolder();
    bool PathLooksLikeProfile(string profilePath);
    string ProfileExtension();
}
