using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	internal abstract class BaseAnalyzer : global::ImAnalyzer, IObservableProgress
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

		#region MessengerType MessengerType
		public abstract MessengerType MessengerType
		{
			get;
		}
		#endregion

		#region string ProfileExtension()...
		/// <summary>
		/// Extension of a profile file, for messengers whose profile is a file.
		/// </summary>
		public virtual string ProfileExtension()
		{
			return string.Empty;
		}
		#endregion
		#endregion

		#region Inner logic...
		protected DateTime ConvertUnixTimeStampToDateTime(long timeStamp)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timeStamp).ToLocalTime();
		}

		/// <summary>
		/// Raises Progress when the percents differ from the ones reported before.
		/// </summary>
		protected void ReportProgress(string operationName, int percents)
		{
			if (percents != this.previousProgress)
			{
				this.previousProgress = percents;

				if (this.Progress != null)
				{
					this.Progress(operationName, percents);
				}
			}
		}
		#endregion
    }
}
