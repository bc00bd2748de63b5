using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace QQAnalyzer
{
	internal sealed partial class AimAnalyzer : BaseAnalyzer
	{
		#region Constants...
		private const string aimUsersKeyBranchName = @"Software\America Online\AIM6\Users";
		private const string logFilePath = "logfilepath";
		private const string historyDefaultFolder = "AIMLogger";
		private const string profileHistoryDefaultFolder = "IM Logs";
		#endregion

		#region Privates...
			
		#region Fields...
		private readonly string	empiricOne;

		private readonly string	empiricTwo;

		private readonly List<string> searchEmpirics;

		#endregion
		#endregion

		#region Ctor & Dtor...
		public AimAnalyzer()
		{
			this.empiricOne = AimAnalyzer.historyDefaultFolder;
			this.empiricTwo = AimAnalyzer.profileHistoryDefaultFolder;
			this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
		}
		#endregion

		#region Interfaces implementations...

		#region IAnalyzer Members...
		#region History GetHistory(...
		public override History GetHistory(Profile profile)
		{
			Logger.Instance().Info("Trying to obtain history from service...");

            if (PathLooksLikeProfile((string)profile.Config[AimAnalyzer.logFilePath]))
			{
                Logger.Instance().Trace(string.Format("About to extract history for profile: {0}", profile.Uin));

                History history = new History(profile.Uin);

                #region default folder...
                {
                    Regex parsingRegExp = new Regex(@"(?<contactId>\d+?);(?<time>\d+?);(?<contactUid>\w+?);(?<selfUid>.+?);(?<messageText>.+)");
                    string handleFolder = string.Concat((string)profile.Config[AimAnalyzer.logFilePath], @"\", profile.Uin);

                    foreach (string logFile in Directory.GetFiles(handleFolder, @"*.txt"))
                    {
                        bool firstAccessToFile = true;
                        string contactIdOld = null;
                        Contact contact = null;
                        string[] contactLogLines = File.ReadAllLines(logFile);

                        foreach (string nextCurrentMessage in contactLogLines)
                        {
                            Match messageMatch = parsingRegExp.Match(nextCurrentMessage);

                            if (messageMatch.Success)
                            {
                                string contactId = messageMatch.Groups["contactId"].Value;
                                DateTime dateTime = this.ConvertUnixTimeStampToDateTime(Convert.ToInt64(messageMatch.Groups["time"].Value));
                                string uid = messageMatch.Groups["contactUid"].Value;
                                string selfUid = messageMatch.Groups["selfUid"].Value;
                                string messageText = messageMatch.Groups["messageText"].Value;

                                if (messageText.Length > 0)
                                {
                                    if (firstAccessToFile)
                                    {
                                        Profile.unknownUin = contactId;
                                        contactIdOld = contactId;
                                        contact = new Contact(profile.MessengerType, selfUid, contactId, string.Empty, string.Concat(selfUid, "_", contactId));
                                        contact.Messages.Add(new Message(selfUid, profile.Uin, false, dateTime, messageText, false));
                                        history.Contacts.Add(contact);
                                        firstAccessToFile = false;
                                    }
                                    else if (contactIdOld != contactId)
                                    {
                                        Profile.unknownUin = contactId;
                                        contactIdOld = contactId;
                                        contact = new Contact(profile.MessengerType, selfUid, contactId, string.Empty, string.Concat(selfUid, "_", contactId));
                                        contact.Messages.Add(new Message(selfUid, profile.Uin, false, dateTime, messageText, false));
                                        history.Contacts.Add(contact);
                                    }
                                    else
                                    {
                                        contact.Messages.Add(new Message(selfUid, profile.Uin, false, dateTime, messageText, false));
                                    }
                                }
                            }
                            else
                            {
                                Logger.Instance().Error(string.Format("Cannot parse message line: {0}", nextCurrentMessage));
                            }
                        }
                    } 
                }
                #endregion

				Logger.Instance().Info(string.Format(
					"Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

				return history;
			}
			else
			{
				Logger.Instance().Info("No history available");

				return null;
			}
		}
		#endregion

		#region IEnumerable<Profile> GetInstalledProfiles(...
		public override IEnumerable<Profile> GetInstalledProfiles()
		{
			RegistryKey aimUsersKey = Registry.CurrentUser.OpenSubKey(AimAnalyzer.aimUsersKeyBranchName);

			if (aimUsersKey != null)
			{
				string[] profiles = aimUsersKey.GetSubKeyNames();
					
				foreach (string nextProfile in profiles)
				{
					RegistryKey profileKey = aimUsersKey.OpenSubKey(nextProfile);

					if (profileKey != null)
					{
						string logFilePath = (string)profileKey.GetValue(AimAnalyzer.logFilePath);
                        string profileFolder = string.Concat(logFilePath, @"\", nextProfile);

                        if (Directory.Exists(profileFolder))
                        {
                            Profile profile = new Profile(this.MessengerType);
                            profile.Uin = nextProfile;
                            profile.Config.Add(AimAnalyzer.logFilePath, logFilePath);

                            Logger.Instance().Trace(string.Format("Found profile {0} in folder {1}", nextProfile, profileFolder));
                            Logger.Instance().Trace(string.Format("Profile configuration: {0}", profile.Config[AimAnalyzer.logFilePath]));

                            yield return profile;
                        }
					}
				}
			}
            else
            {
                Logger.Instance().Info(string.Format("{0} registry key is empty.", AimAnalyzer.aimUsersKeyBranchName));
            }
		}
		#endregion

        #region IEnumerable<ImsSearchResult> SearchProfiles(...
		public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
		{
			foreach (string histFileName in Directory.GetFiles(folderToSearch, "*.*", SearchOption.AllDirectories))
			{
				FileInfo fileInfo = new FileInfo(histFileName);

				foreach (string searchEmpiric in this.searchEmpirics)
				{
					if (-1 != fileInfo.Name.IndexOf(searchEmpiric))
					{
						yield return new ImsSearchResult(Path.GetFileNameWithoutExtension(fileInfo.Name), fileInfo.DirectoryName);
						yield break;
					}
				}
				using (StreamReader sr = File.OpenText(histFileName))
				{
					String input = sr.ReadToEnd();
					foreach (string searchEmpiric in this.searchEmpirics)
					{
						if (-1 != input.IndexOf(searchEmpiric))
						{
							yield return new ImsSearchResult(Path.GetFileNameWithoutExtension(fileInfo.Name), fileInfo.DirectoryName);
							yield break;
						}
					}
				}
			}
		}
		#endregion
			
		#region MessengerType MessengerType
		public override MessengerType MessengerType
		{
			get { return MessengerType.Aim; }
		}
		#endregion

		#region bool PathLooksLikeProfile(...
		public override bool PathLooksLikeProfile(string profilePath)
		{
            return Directory.Exists(profilePath);
		}
		#endregion

		#region bool ProfileIsFolder()...
		public override bool ProfileIsFolder()
		{
			return true;
		} 
		#endregion
		#endregion
		#endregion
	}
}
