using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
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

		/// <summary>
		/// Reads the rows of a statement on a SQLite database; its @uin takes the uin given.
		/// </summary>
		protected static IEnumerable<IDataRecord> ReadDatabase(string connectionString, string statement, string uin = null)
		{
			using (SQLiteConnection connection = new SQLiteConnection(connectionString))
			using (SQLiteCommand command = new SQLiteCommand(statement, connection))
			{
				connection.Open();
				command.Parameters.AddWithValue("@uin", uin);

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						yield return reader;
					}
				}
			}
		}

		/// <summary>
		/// Makes the profile of a profile folder, named after it; its Config keeps the folder under configKey.
		/// </summary>
		protected Profile CreateProfile(string configKey, string profileFolder)
		{
			Profile profile = new Profile(this.MessengerType);
			profile.Uin = Path.GetFileName(profileFolder);
			profile.Config.Add(configKey, profileFolder);

			Logger.Instance().Trace(string.Format("Found profile {0} in folder {1}", profile.Uin, profileFolder));

			return profile;
		}

		/// <summary>
		/// Finds the files of the name in the folder and its subfolders: each is the profile of the uin
		/// that names its folder, and its path is the profile's config under the file name.
		/// </summary>
		protected IEnumerable<ImsSearchResult> SearchProfileFiles(string folderToSearch, string fileName, IList<string> empirics)
		{
			foreach (string path in Directory.GetFiles(folderToSearch, fileName, SearchOption.AllDirectories))
			{
				Profile profile = new Profile(this.MessengerType);
				profile.Uin = Path.GetFileName(Path.GetDirectoryName(path));
				profile.Config.Add(fileName, path);

				yield return new ImsSearchResult(profile, empirics, new string[0]);
			}
		}
		#endregion
    }
}
