using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace QQAnalyzer
{
	/// <summary>
	/// </summary>
	/// <remarks>
    /// Analyzer for Digsby IM.
	/// </remarks>
	internal sealed class DigsbyAnalyzer : BaseAnalyzer
	{
		#region Constants...
		private const string digsbyFolderName	= "Digsby Logs";
		private const string digsby	= "digsby";
		private const string icq	= "icq";
		private const string jabber	= "jabber";
		private const string aim	= "aim";
		private const string msn	= "msn";
		private const string yahoo	= "yahoo";
		private const string googleTalk = "gtalk";
		private const string facebookChat = "facebookChat";
		private const string contactFolderPattern = "*_*";
		private const string contactDivider = "_";
		private const string messageLine = @"<div class=""[A-Za-z]+ message"" auto=""[A-Za-z]+"" timestamp=""(?<time>.+)""><span class=""buddy"">(?<buddyName>.+)</span> <span class=""msgcontent"">((<span.+>(?<messageText>.+)</span>)|(?<messageText>.+))</span></div>";
		#endregion

		#region Privates...
		#region Fields
		private bool	wereErrors = false;
		private Profile	profile = null;
		private readonly List<string> searchEmpirics;
		#endregion

		#region Methods
		private long size = 0;
		private long currentSize = 0;

		#endregion
		#endregion

		#region Ctor & Dtor...
		public DigsbyAnalyzer()
		{
			this.searchEmpirics = new List<string>(new string[] { DigsbyAnalyzer.digsbyFolderName, DigsbyAnalyzer.digsby });
		}
		#endregion

		#region Interfaces implementations...

		#region IAnalyzer Members...
		#region History GetHistory(...
		public override History GetHistory(Profile profile)
		{
			Logger.Instance().Info("Trying to obtain history from service...");
			Logger.Instance().Trace(string.Format("About to extract history for profile {0}", profile.Uin));
			Logger.Instance().Trace(string.Format(@"In ""{0}"" folder.", profile.Config[DigsbyAnalyzer.digsby]));

			History history = null;

			if ((null != profile.Config[DigsbyAnalyzer.digsby]) &&
				(this.PathLooksLikeProfile(profile.Config[DigsbyAnalyzer.digsby] as string)))
			{
				history = new History(profile.Uin);

				string[] otherServices = {
					DigsbyAnalyzer.icq,
					DigsbyAnalyzer.jabber,
					DigsbyAnalyzer.aim,
					DigsbyAnalyzer.msn,
					DigsbyAnalyzer.yahoo,
					DigsbyAnalyzer.googleTalk,
					DigsbyAnalyzer.facebookChat
				};

				foreach (string contactFolder in Directory.GetDirectories((string)profile.Config[DigsbyAnalyzer.digsby]))
				{
					Logger.Instance().Trace(string.Format(@"Opening contact {0}", contactFolder));

					DirectoryInfo contactDir = new DirectoryInfo(contactFolder);
					string[] contactIds = contactDir.Name.Split(new string[] { DigsbyAnalyzer.contactDivider }, StringSplitOptions.RemoveEmptyEntries);
					string contactUin = contactIds[0];
					string contactService = (contactIds.Length > 1) ? contactIds[1] : string.Empty;

					if (2 <= contactIds.Length)
					{
						DirectoryInfo[] service = contactDir.GetDirectories();

						foreach (string otherService in otherServices)
						{
							Logger.Instance().Trace(string.Format("Searching folder '{0}' in contact folder {1}", otherService, contactFolder));
							DirectoryInfo[] tmpService = null;
							if ((tmpService = Array.FindAll(service, inItem => -1 != inItem.Name.IndexOf(otherService))).Length == 1)
							{
								DirectoryInfo oneChatLogDir = tmpService[0];

								foreach (DirectoryInfo chatlogDir in oneChatLogDir.GetDirectories(DigsbyAnalyzer.contactFolderPattern))
								{
									Logger.Instance().Trace(string.Format("Found following subfolder in folder {0}", chatlogDir.FullName));

									foreach (string htmlPath in Directory.GetFiles(chatlogDir.FullName, @"*.html", SearchOption.AllDirectories))
									{
										FileInfo htmlFileInfo = new FileInfo(htmlPath);

										Logger.Instance().Trace(string.Format("Opening file {0}", htmlPath));
										StreamReader digsbyHistoryReader = new StreamReader(htmlFileInfo.OpenRead());
										string str = digsbyHistoryReader.ReadToEnd();
										Regex reg = new Regex(DigsbyAnalyzer.messageLine, RegexOptions.None);
										Logger.Instance().Trace(string.Format("Parsing file with regex {0}", DigsbyAnalyzer.messageLine));
										foreach (Match match in reg.Matches(str))
										{
											if (1 < match.Groups.Count)
											{
												string userName = match.Groups["buddyName"].Value;
												string dateTime = match.Groups["time"].Value;
												string rDateTime = dateTime.Replace('-', '/');
												DateTime dt = Convert.ToDateTime(rDateTime);
												string content = match.Groups["messageText"].Value;
												string[] userFullName = userName.Split(new char[] { ' ' });
												bool isSent = true;

												if (userFullName.Length > 1)
												{
													//user's name exists...
													Logger.Instance().Info(string.Format(@"User's first name is {0}, last is {1}", userFullName[0], userFullName[1]));

													if (userFullName[0][0] == '<')
													{
														EvilTweaks.ChangeHexHtmlValues(ref content);
														userFullName[0] = userFullName[0].Substring(1);
													}
													else
													{
														isSent = false;
													}

													userFullName[userFullName.Length - 1] = userFullName[userFullName.Length - 1].Substring(
														0, userFullName[userFullName.Length - 1].Length - 1);
													// we have last name in last item...

													history.AddMessage(
														profile.MessengerType, 
														contactService,	//message.Uin
														contactUin,
														string.IsNullOrEmpty(userFullName[0]) ? contactUin : userFullName[0],
														string.IsNullOrEmpty(userFullName[1])
															? (string.IsNullOrEmpty(userFullName[0]) ? contactUin : userFullName[0])
															: userFullName[1],
														string.Empty,
														isSent,
														dt.ToString(), 
														content, 
														false);
												}
												else
												{
													//user's name more complicated...
													userFullName[0] = userFullName[0].Substring(1);
													content = match.Groups["messageText"].Value;
												}
											}
											else
											{
												Logger.Instance().Warning(string.Format("Cannot parse file path: {0}", htmlPath));
												break;
											}
										}
									}
								}
							}
							else
							{
								Logger.Instance().Trace(string.Format("Folder was found for '{0}' contact service", otherService));
							}
						}
					}
					else
					{
						Logger.Instance().Warning(string.Format("Get UIN and contact's service were not ", contactFolder));
					}
				}
				return history;
			}
			else
			{
				Logger.Instance().Error(string.Format(@"Cannot get history from {0} folder.", profile.Config[DigsbyAnalyzer.digsby]));
				return history;
			}
		}
		#endregion

		#region GetInstalledProfiles()
		public override IEnumerable<Profile> GetInstalledProfiles()
		{
			/* http://www.digsby.com/socialmessenger/blog/?p=313 help how to find log files
            * 
            * Digsby Logs	The Digsby logging directory, which contains other directories,
            * one for each person with which you converse, in no particular order. 
            * The directory names are that of the contact preceded by an underscore, and followed by an
            * underscore and the two-letter abbreviation for the IM service for that contact. 
            * Notice that the folder names have additional information appended in square brackets after the UID, which you can ignore. 
            */

            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			Profile profile = new Profile(this.MessengerType);

			if (Directory.Exists(appDataFolder))
			{
				String digsbyFolder = appDataFolder + Path.DirectorySeparatorChar + DigsbyAnalyzer.digsbyFolderName;
				if (Directory.Exists(digsbyFolder))
				{
					profile.Uin = Profile.unknownUin;
					profile.Config.Add(DigsbyAnalyzer.digsby, digsbyFolder);
					Logger.Instance().Info(string.Format("Found profile: {0}", profile.Uin));
					Logger.Instance().Info(string.Format("This profile belongs to folder: {0}", digsbyFolder));
					yield return profile;
				}
                else
                {
                    Logger.Instance().Info(string.Format("Profile was NOT found: {0}", digsbyFolder));
                }
			}
			else
			{
				Logger.Instance().Info(string.Format(@"Folder ""{0}"", doens't exist.", appDataFolder));
			}
		}
		#endregion
		
		#region IEnumerable<ImsSearchResult> SearchProfiles(...
		public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
		{
			string targetFolder = Path.Combine(folderToSearch, DigsbyAnalyzer.digsbyFolderName);

			if (Directory.Exists(targetFolder))
			{
				foreach (string s in Directory.GetDirectories(targetFolder))
				{
					ImsSearchResult result = new ImsSearchResult(Path.GetFileNameWithoutExtension(s), targetFolder);
					result.Profile.Config.Add(DigsbyAnalyzer.digsby, targetFolder);
					yield return result;
				}
			}
			else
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
		}
		#endregion
			
		#region MessengerType MessengerType
		public override MessengerType MessengerType
		{
			get { return MessengerType.Digsby; }
		}
		#endregion

		#region bool ProfileIsFolder()...
		public override bool ProfileIsFolder()
		{
			return true;
		} 
		#endregion

		#region bool PathLooksLikeProfile(...
		public override bool PathLooksLikeProfile(string profilePath)
		{
			return (Directory.Exists(profilePath));
		}
		#endregion
		#endregion
		#endregion
	}
}
