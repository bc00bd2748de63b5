using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;

namespace QQAnalyzer
{
	internal sealed class AndRqAnalyzer : BaseAnalyzer
	{
		#region Constants...
		private const string andRqRegistryBranch = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\&RQ";
		private const string andRqUninstallKeyName = "UninstallString";
		private const string historySubdir = @"history";
		private const string contactListFile = "contact.list.txt";
		private const string nicksFile = "db";
		private const string historyFile = "4.msg";
		#endregion

		#region Externs...
		[DllImport("Unmanaged.dll", EntryPoint = "ExtractAndRq")]
		public static extern int ExtractAndRq(
			string	contactListFile,
			string	nicksFile,
			int		andRqOwner);

		[DllImport("Unmanaged.dll", EntryPoint = "GetNextMessage")]
		public static extern bool GetNextMessage(
			int extractorInstanceId,
			out UInt32 uin,
			out bool bSent,
			out Int32 time,
			out string text,
			out bool bDeleted,
			out Int32 messageType);

		[DllImport("Unmanaged.dll", EntryPoint = "GetNextContact")]
		public static extern bool GetNextContact(
			int extractorInstanceId,
			out UInt32 uin,
			out string firstName,
			out string lastName,
			out string nickName);

		[DllImport("Unmanaged.dll", EntryPoint = "HistoryEndReached")]
		public static extern bool HistoryEndReached(int extractorInstanceId);

		[DllImport("Unmanaged.dll", EntryPoint = "FlushHistoryEndFlag")]
		public static extern void FlushHistoryEndFlag(int extractorInstanceId);

		[DllImport("Unmanaged.dll", EntryPoint = "GetProgress")]
		public static extern Int32 GetProgress(int extractorInstanceId);

		[DllImport("Unmanaged.dll", EntryPoint = "OpenAndRqHistoryFile")]
		public static extern bool OpenAndRqHistoryFile(int extractorInstanceId, string historyFilePath); 
		#endregion

		#region Privates...
		private readonly string	empiricOne;
		private readonly string empiricTwo;

		private readonly List<string> searchEmpirics;
		#endregion

		#region Ctor & Dtor...
		public AndRqAnalyzer()
		{
			this.empiricOne = AndRqAnalyzer.contactListFile;
			this.empiricTwo = AndRqAnalyzer.historySubdir;
			this.searchEmpirics = new List<string>(new string[] { this.empiricOne, this.empiricTwo });
		}
		#endregion

		#region Interfaces implementations...

		#region IAnalyzer Members...

		#region History GetHistory(...
		public override History GetHistory(Profile profile)
		{
			Logger.Instance().Info("Trying to obtain history from service...");
			Int32 userId = Convert.ToInt32(profile.Uin);

			if ((!string.IsNullOrEmpty((string)profile.Config[AndRqAnalyzer.andRqUninstallKeyName])) &&
				(File.Exists((string)profile.Config[AndRqAnalyzer.andRqUninstallKeyName])) &&
				(!string.IsNullOrEmpty((string)profile.Config[AndRqAnalyzer.contactListFile]) &&
				(File.Exists((string)profile.Config[AndRqAnalyzer.contactListFile]))) &&
				(!string.IsNullOrEmpty((string)profile.Config[AndRqAnalyzer.nicksFile])) &&
				(File.Exists((string)profile.Config[AndRqAnalyzer.nicksFile])))
			{
				History history = new History(profile.Uin);
				AndRqAnalyzer.ExtractAndRq(
					(string)profile.Config[AndRqAnalyzer.contactListFile],
					(string)profile.Config[AndRqAnalyzer.nicksFile],
					Convert.ToInt32(profile.Uin));
				Contact calculatedContatc;
				do
				{
					String firstName = null;
					String lastName = null;
					String nickName = null;
					UInt32 resultUin = 0;

					AndRqAnalyzer.GetNextContact(userId, out resultUin, out firstName, out lastName, out nickName);

					if (0 != resultUin)
					{
						Logger.Instance().Info(string.Format(
							"Export UIN {0}, name {1} {2}, nick {3}", resultUin, firstName, lastName, nickName));
						calculatedContatc = new Contact(
							MessengerType.AndRq,
							resultUin.ToString(),
							string.Format("{0}_{1}", profile.Uin, resultUin),
							firstName,
							lastName,
							nickName);
						history.Contacts.Add(calculatedContatc);
					}
					else
					{
						break;
					}
				} while (true);

				AndRqAnalyzer.OpenAndRqHistoryFile(userId, (string)profile.Config[AndRqAnalyzer.historyFile]);

				do
				{
					UInt32 nextMessageContatcUin;
					bool sent;
					Int32 transTickCount;
					String messageText;
					bool deleted;
					Int32 messageType;

					if (AndRqAnalyzer.GetNextMessage(userId, out nextMessageContatcUin, out sent, out transTickCount, out messageText, out deleted, out messageType)
						&& !AndRqAnalyzer.HistoryEndReached(userId))
	                {
						Contact contact = history.GetContactByUin(nextMessageContatcUin.ToString());

						if (contact != null)
						{
							DateTime transDate = this.ConvertUnixTimeStampToDateTime(transTickCount);
							contact.Messages.Add(new Message(
								contact.Uin,
								sent,
								transDate,
								messageText,
								deleted));

							Logger.Instance().Info(string.Format(
								"Export message to UIN {0}, at {1}, text, type {2}, deleted {3}", 
								nextMessageContatcUin, transDate, sent, deleted));
						}
						else
						{
							Logger.Instance().Warning(string.Format(
								"No contatc found for message to UIN {0}, at {1}, text length {2}, type {3}, deleted {4}", 
								nextMessageContatcUin, transTickCount, messageText.Length, sent, deleted));
						}
	                }
	                else
	                {
		                break;
	                }
                } while (true);

				Logger.Instance().Info(string.Format(
					"Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

				AndRqAnalyzer.FlushHistoryEndFlag(userId);

				return history;
			}
			else
			{
				if ((null == profile.Config[AndRqAnalyzer.andRqUninstallKeyName]) || (!File.Exists((string)profile.Config[AndRqAnalyzer.andRqUninstallKeyName])))
				{
					Logger.Instance().Warning("Uninstall exe doesn't exist.");
				}
				else if ((null == profile.Config[AndRqAnalyzer.contactListFile]) || (!File.Exists((string)profile.Config[AndRqAnalyzer.contactListFile])))
				{
					Logger.Instance().Warning("Contatc list file doesn't exist.");
				}
				else if ((null == profile.Config[AndRqAnalyzer.nicksFile]) || (!File.Exists((string)profile.Config[AndRqAnalyzer.nicksFile])))
				{
					Logger.Instance().Warning("Nicks file doesn't exist.");
				}
				Logger.Instance().Warning("Some of critical for service exchanging resources does not exists");

				return null;
			}
		}
		#endregion

		#region IEnumerable<Profile> GetInstalledProfiles()...
		public override IEnumerable<Profile> GetInstalledProfiles()
		{
			Logger.Instance().Trace("Trying to get profiles from registry...");

			RegistryKey andrqSubKey = Registry.LocalMachine.OpenSubKey(AndRqAnalyzer.andRqRegistryBranch);

			if (null != andrqSubKey)
			{
				string andrqDirUninstallCommand	= (string)andrqSubKey.GetValue(AndRqAnalyzer.andRqUninstallKeyName);
				Int32 subStratIndex = andrqDirUninstallCommand.IndexOf(@":\");

				if (subStratIndex > 0)
				{
					Int32 subEndIndex = andrqDirUninstallCommand.IndexOf(' ');
					string uninstallPath = null;

					if (subEndIndex == -1 || (subEndIndex - subStratIndex) >= andrqDirUninstallCommand.Length)
					{
						uninstallPath = andrqDirUninstallCommand.Substring(subStratIndex - 1);
					}
					else
					{
						uninstallPath = andrqDirUninstallCommand.Substring(
							subStratIndex - 1, 
							subEndIndex - subStratIndex);
					}
					string uninstaller = andrqDirUninstallCommand.Substring(
						subStratIndex + 1, (subEndIndex == -1 ? andrqDirUninstallCommand.Length : subEndIndex) - subStratIndex - 1);
					uninstallPath = Path.GetDirectoryName(uninstallPath);

					if (null != uninstallPath)
					{
						Logger.Instance().Trace(string.Format(@"QQ version is {0}.", andrqSubKey.GetValue("DisplayVersion")));

						string historyPath = uninstallPath + Path.DirectorySeparatorChar + AndRqAnalyzer.historySubdir;

						if (Directory.Exists(historyPath))
						{
							string contatcListFile = historyPath + Path.DirectorySeparatorChar + AndRqAnalyzer.contactListFile;
							string nicksFile = historyPath + Path.DirectorySeparatorChar + AndRqAnalyzer.nicksFile;

							Logger.Instance().Trace(string.Format("Found history path {0}.", historyPath));
							Logger.Instance().Trace(string.Format("With contatc list file {0}.", contatcListFile));
							Logger.Instance().Trace(string.Format("With db file {0}.", nicksFile));

							if ((0 == Convert.ToInt32(andrqSubKey.GetValue("VersionMajor"))) &&
								(0 == Convert.ToInt32(andrqSubKey.GetValue("VersionMinor"))) &&
								(9 == Convert.ToInt32(andrqSubKey.GetValue("VersionRevision"))) &&
								(0 == Convert.ToInt32(andrqSubKey.GetValue("VersionBuild"))))
							{
								Logger.Instance().Trace(@"QQ's 'VersionRevision' registry key value is 9. QQ's 'VersionBuild' registry key value is 0.");
								Logger.Instance().Trace(@"QQ version is 0.0.9.0.");
								Logger.Instance().Trace(@"Using language settings to determine history directory.");

								string folder2Revision	= null;
								string folder3Revision	= null;
								Int32 lcId = System.Globalization.CultureInfo.InstalledUICulture.LCID;

								switch (lcId)
								{
									case 1033:
										Logger.Instance().Info("UI language is 'en-US'");
										folder2Revision = "49A3C";
										folder3Revision = "56C35";
										break;
									case 2052:
										Logger.Instance().Info("UI language is 'zh-CN'");
										folder2Revision = "053501F6";
										folder3Revision = "054601F6";
										break;
									default:
										Logger.Instance().Warning("Unknown locale id.");
										break;
								}
								for (Int32 index = 2; index <= 3; ++index)
								{
									string dirHist = historyPath
										+ string.Format("\\V6_{0}{1}\\1:{2}\\user",
										andrqSubKey.GetValue("VersionMinor"),
										andrqSubKey.GetValue("VersionRevision"),
										(index == 2 ? folder2Revision : (index == 3 ? folder3Revision : null)));

									Logger.Instance().Trace(string.Format("Serching history directory {0}.", dirHist));

									if (Directory.Exists(dirHist))
									{
										string userPath = dirHist + Path.DirectorySeparatorChar + "id";

										foreach (string directory in Directory.GetDirectories(userPath))
										{
											string rqDir = directory + Path.DirectorySeparatorChar + "history";

											foreach (string filePath in Directory.GetFiles(rqDir, "4.msg"))
											{
												Logger.Instance().Trace(string.Format("Found '4.msg' on path {0}.", filePath));

												Profile profile = new Profile(this.MessengerType);
												profile.Uin = Path.GetFileNameWithoutExtension(directory);
												profile.NotFormattedUin = profile.Uin;
												profile.Config.Add(AndRqAnalyzer.contactListFile, contatcListFile);
												profile.Config.Add(AndRqAnalyzer.nicksFile, nicksFile);
												profile.Config.Add(AndRqAnalyzer.andRqUninstallKeyName, uninstaller);
												profile.Config.Add(AndRqAnalyzer.historyFile, filePath);

												Logger.Instance().Trace(string.Format("Found profile {0} with configuration:", profile.Uin));
												Logger.Instance().Trace(string.Format("AndRqAnalyzer.contactListFile = {0}", profile.Config[AndRqAnalyzer.contactListFile]));
												Logger.Instance().Trace(string.Format("AndRqAnalyzer.nicksFile = {0}", profile.Config[AndRqAnalyzer.nicksFile]));
												Logger.Instance().Trace(string.Format("AndRqAnalyzer.andRqUninstallKeyName = {0}", profile.Config[AndRqAnalyzer.andRqUninstallKeyName]));

												yield return profile;
											}
										}
									}
								}
							}
							else
							{
								Logger.Instance().Warning("QQ's version is NOT 0.0.9.");
								Logger.Instance().Warning("Used language settings could be incorrect.");

								string dirHist = historyPath
									+ string.Format("/V6_{0}{1}/1", 
										andrqSubKey.GetValue("VersionMinor"), 
										andrqSubKey.GetValue("VersionRevision"));

								Logger.Instance().Trace(string.Format("Serching history directory {0}.", dirHist));

								if (Directory.Exists(dirHist))
								{
									string userPath = dirHist + Path.DirectorySeparatorChar + "id";

									foreach (string directory in Directory.GetDirectories(userPath))
									{
										string rqDir = directory + Path.DirectorySeparatorChar + "history";

										foreach (string filePath in Directory.GetFiles(rqDir, "4.msg"))
										{
											Logger.Instance().Trace(string.Format("Found '4.msg' on path {0}.", filePath));

											Profile profile = new Profile(this.MessengerType);
											profile.Uin = Path.GetFileNameWithoutExtension(directory);
											profile.NotFormattedUin = profile.Uin;
											profile.Config.Add(AndRqAnalyzer.contactListFile, contatcListFile);
											profile.Config.Add(AndRqAnalyzer.nicksFile, nicksFile);
											profile.Config.Add(AndRqAnalyzer.andRqUninstallKeyName, uninstaller);
											profile.Config.Add(AndRqAnalyzer.historyFile, filePath);

											yield return profile;
										}
									}
								}
								else
								{
									Logger.Instance().Warning(string.Format("Directory {0} doesn't exist.", dirHist));
								}
							}
						}
						else
						{
							Logger.Instance().Warning(string.Format("Directory {0} doesn't exist.", historyPath));
						}
					}
					else
					{
						Logger.Instance().Warning("Cannot get path from 'Uninstall' subkey.");
					}
				}
				else
				{
					Logger.Instance().Warning("Uninstall command for &RQ doesn't exist.");
				}
			}
			else
			{
				Logger.Instance().Info("This QQ doesn't exist");
			}
		}
		#endregion

		#region IEnumerable<ImsSearchResult> SearchProfiles(...
		public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
		{
			foreach (string histFileName in Directory.GetFiles(folderToSearch, "*.msg", SearchOption.AllDirectories))
			{
				FileInfo fileInfo = new FileInfo(histFileName);

				foreach (string searchEmpiric in this.searchEmpirics)
				{
					if (-1 != fileInfo.Name.IndexOf(searchEmpiric))
					{
						yield return new ImsSearchResult(Path.GetFileNameWithoutExtension(fileInfo.Name), fileInfo.DirectoryName);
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
						}
					}
				}
			}
		}
		#endregion

		#region MessengerType MessengerType
		public override MessengerType MessengerType
		{
			get { return MessengerType.AndRq; }
		}
		#endregion

		#region bool PathLooksLikeProfile(...
		public override bool PathLooksLikeProfile(string profilePath)
		{
			return File.Exists(profilePath);
		}
		#endregion

		#region ProfileIsFolder()...
		public override bool ProfileIsFolder()
		{
			return false;
		}
		#endregion
		#endregion
		#endregion
	}
}
