using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	internal abstract class BaseAnalyzer : ImAnalyzer, IObservableProgress
	{
		#region Events & Handlers...
		public event OnProgress Progress;
		public event OnTaskCompleted TaskCompleted;
		#endregion

		#region Privates...
		private	int	previousProgress = 0;
		#endregion

		#region Publics...
		#region Methods...
		#region History GetHistory(...
		public abstract History GetHistory(Profile profile);
		#endregion

		#region IEnumerable<Profile> GetInstalledProfiles()...
		public abstract IEnumerable<Profile> GetInstalledProfiles();
		#endregion

		#region IEnumerable<ImsSearchResult> SearchProfiles(...
		public abstract IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch);
		#endregion
		#endregion
			
		#region bool ProfileIsFolder()...
		public abstract bool ProfileIsFolder();
		#endregion

		#region bool PathLooksLikeProfile(...
		public abstract bool PathLooksLikeProfile(string profilePath);
		#endregion
		#endregion
    }
}
