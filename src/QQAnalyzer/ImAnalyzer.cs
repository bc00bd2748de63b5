using System.Collections.Generic;

namespace QQAnalyzer
{
	/// <summary>
	/// Defines method signature for Instant Messenger history analyzers.
	/// </summary>
    interface ImAnalyzer
    {
		/// <summary>
		/// Gets instant messenger history. Extract messages.
		/// </summary>
		History GetHistory(Profile profile);

		/// <summary>
		/// Gets list of Profiles.
		/// </summary>
		IEnumerable<Profile> GetInstalledProfiles();

		IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch);

		bool ProfileIsFolder();

		bool PathLooksLikeProfile(string profilePath);
	}
}
