using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace QQAnalyzer
{
	internal sealed class HelloAnalyzer : BaseAnalyzer
	{
		#region Constants...
		private const string historySubDirectory = "Google\\Hello\\db";
		private const string contactsFile = "friends.xml";

		private const string chatLogFolder = "chatlog";
		private const string chatFileExtension = "chatlog";
		private const string filmStripFileExtension = ".filmstrip";
		#endregion

		#region Fields...
		private readonly string chatFileSearchMask;
		#endregion

		#region Ctor & Dtor...
		public HelloAnalyzer()
		{
			this.chatFileSearchMask = string.Format("*.{0}", HelloAnalyzer.chatFileExtension);
		}
		#endregion

		#region Interfaces implementations...

		#region IAnalyzer Members...

		#region History GetHistory(...
		public override History GetHistory(Profile profile)
		{
			History result = new History(profile.Uin);
			Contact contact = null;
			string[] fileNames = Directory.GetFiles((string)profile.Config[HelloAnalyzer.chatLogFolder], this.chatFileSearchMask);
			Array.Sort(fileNames, StringComparer.Ordinal);

			foreach (string fileName in fileNames)
			{
				string baseFileName = Path.GetFileName(fileName);
				string[] tokens = baseFileName.Split('.');
				string nick = tokens[0];
				string messagesStr = File.ReadAllText(fileName);
				string decryptedFileName = string.Format(@"{0}{1}.{2}", Path.GetTempPath(), nick, HelloAnalyzer.chatFileExtension);

				if ((contact == null) || (contact.NickName != nick))
				{
					contact = new Contact(profile.MessengerType, nick, nick, nick, nick);

					result.Contacts.Add(contact);
				}

				contact.Messages.AddRange(this.ParseXml(this.Decrypt(fileName, decryptedFileName), profile.Uin, contact.Uin));

				File.Delete(decryptedFileName);
			}

			return result;
		}
		#endregion

		#region IEnumerable<Profile> GetInstalledProfiles(...
		public override IEnumerable<Profile> GetInstalledProfiles()
		{
			Logger.Instance().Trace("Trying to get profiles from Application Data subfolders...");

			string searchFolder = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				HelloAnalyzer.historySubDirectory);

			if (Directory.Exists(searchFolder))
			{
				Profile profile = new Profile(this.MessengerType);
				profile.Uin = "Google Hello";
				Logger.Instance().Trace("profile.Uin = email: " + profile.Uin);

				profile.Config.Add(HelloAnalyzer.chatLogFolder, Path.Combine(searchFolder, HelloAnalyzer.chatLogFolder));

				Logger.Instance().Trace("Found profile: " + profile.Uin);
				Logger.Instance().Trace("with configuration:");
				Logger.Instance().Trace("chatLogFolder: " + profile.Config[HelloAnalyzer.chatLogFolder]);

				yield return profile;
			}
			else
			{
				Logger.Instance().Warning("Folder doesn't exist: " + searchFolder);
			}
		}
		#endregion

		#region IEnumerable<ImsSearchResult> SearchProfiles(...
		public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
		{
			foreach (string fileName in Directory.GetFiles(folderToSearch, this.chatFileSearchMask, SearchOption.AllDirectories))
			{
				string nick = Path.GetFileNameWithoutExtension(fileName);

				ImsSearchResult result = new ImsSearchResult(nick);
				result.Profile.Config.Add(HelloAnalyzer.chatLogFolder, Path.GetDirectoryName(fileName));
				yield return result;
			}
		}
		#endregion

		#region MessengerType MessengerType
		public override MessengerType MessengerType
		{
			get { return MessengerType.Hello; }
		}
		#endregion

		#endregion
		#endregion

		#region Public...
		public override bool PathLooksLikeProfile(string profilePath)
		{
			return Directory.Exists(profilePath);
		}

		public override bool ProfileIsFolder()
		{
			return true;
		}
		#endregion

		#region Inner logic...
		private String Decrypt(string encryptedFileName, string decryptedFilePath)
		{
			string fileName = Path.GetFileName(encryptedFileName);

			try
			{
				string[] fileTokens = Path.GetFileName(encryptedFileName).Split('.');
				string encryptionKey = string.Format("{0}.{1}{2}", fileTokens[1], fileTokens[0], HelloAnalyzer.filmStripFileExtension);

				byte[] keyBytes;
				using (SHA256 hash = SHA256.Create())
				{
					keyBytes = hash.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));
				}
				byte[] ivBytes = new byte[16];
				Array.Copy(keyBytes, ivBytes, ivBytes.Length);

				using (StreamReader reader = new StreamReader(encryptedFileName))
				using (RijndaelManaged engine = new RijndaelManaged())
				using (CryptoStream stream = new CryptoStream(
						reader.BaseStream, engine.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Read))
				using (StreamReader cryptoStreamReader = new StreamReader(stream))
				{
					File.WriteAllText(decryptedFilePath, cryptoStreamReader.ReadToEnd());
				}
				return decryptedFilePath;
			}
			catch (Exception ex)
			{
				Logger.Instance().Error(ex.ToString());
				throw new ArgumentException(string.Format("File {0} is corrupted.\nPlease try to extract history again.", fileName));
			}
		}

		private List<Message> ParseXml(string decryptedFileName, string selfUin, string contactUin)
		{
			if (decryptedFileName == null)
			{
				throw new ArgumentNullException("xmlString");
			}
			if (selfUin == null)
			{
				throw new ArgumentNullException("selfUin");
			}
			if (contactUin == null)
			{
				throw new ArgumentNullException("contactUin");
			}

			List<Message> result = new List<Message>();

			XDocument doc = XDocument.Load(decryptedFileName);
			XElement messagesNode = doc.Element("conversation");

			foreach (XElement messageNode in messagesNode.Elements())
			{
				string messageDateStr = messageNode.Attribute("timestamp").Value;
				string messageText = messageNode.Element("msgcontent").Value;
				bool received = (bool)messageNode.Attribute("received");

				result.Add(new Message(contactUin, !received, messageDateStr, messageText, false));
			}

			return result;
		}
		#endregion
	}
}
