/*
 * Turns each chatsync file into one contact of the profile's history. SkypeChatsyncFile parses the
 * file's users, times and messages, and GetHistory builds the contact's message list from them.
 * GetInstalledProfiles and SearchProfiles find chatsync folders, and CreateProfile puts the folder
 * path in the profile's Config under "chatsync", which GetHistory reads back.
 * contactIdChatSyncFile maps each contact's Id to its parsed file. It is cleared at the start of
 * every GetHistory call, so it holds only the files of the last profile read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IM_Analyzer.Analyzers.Skype;

using QQAnalyzer;

namespace IM_Analyzer.Analyzers
{
    /// <summary>
    /// Analyzer of Skype's chatsync files: each Skype\&lt;user&gt;\chatsync folder under the application data
    /// folder is a profile, and each file in it or in its subfolders a chat, shown as a contact.
    /// </summary>
    /// <remarks>
    /// A chatsync message tells its sender by a numeric user id alone, so every message is shown as received,
    /// after a chatTitle line that names the chat's begin and end and its file.
    /// </remarks>
    internal sealed class SkypeChatSyncAnalyzer : BaseAnalyzer
    {
        #region Constants

        private const string profileName = "chatsync";
        private const string skypeProfilePathName = "Skype";

        private const string chatTitle =
            "[CHAT was performed at \"{0}\"  to  \"{1}\"  file name - \"{2}\"]";
        private const string chatUserID =
            "[User identification \"{0}\"] {1}";
        #endregion

        #region Fields
        private readonly Dictionary<string, SkypeChatsyncFile> contactIdChatSyncFile;
        #endregion

        #region Constructors
        public SkypeChatSyncAnalyzer()
        {
            this.contactIdChatSyncFile = new Dictionary<string, SkypeChatsyncFile>();
        }
        #endregion

        #region Properties
        public override MessengerType MessengerType
        {
            get { return MessengerType.SkypeChatSyncAnalyzer; }
        }
        #endregion

        #region Methods
        public override History GetHistory(Profile profile)
        {
            // The path was put into Config by CreateProfile.
            string chatsyncFolder = (string)profile.Config[SkypeChatSyncAnalyzer.profileName];
            History history = new History(profile.Uin);

            Logger.Instance().Trace(string.Format("About to extract history for profile {0} from {1}", profile.Uin, chatsyncFolder));
            this.contactIdChatSyncFile.Clear();

            // Every file at any depth counts, whatever its name. A file without a time part leaves
            // Begin and End with no dates, so Min and Max throw and stop the whole profile.
            foreach (string chatsyncFilePath in Directory.GetFiles(chatsyncFolder, "*", SearchOption.AllDirectories))
            {
                SkypeChatsyncFile chatsyncFile = new SkypeChatsyncFile(chatsyncFilePath);
                // The file name without extension is passed as the contact's uin and as its last
                // argument. The comma-joined user names, such as "a, b", become its name.
                Contact contact = new Contact(this.MessengerType, chatsyncFile.Uin, chatsyncFile.UserNames, string.Empty, chatsyncFile.Uin);

                // The first message is the chat title, dated at the chat's earliest time, and like
                // the other messages it is marked received.
                contact.Messages.Add(new Message(chatsyncFile.Uin, profile.Uin, false, chatsyncFile.Begin, string.Format(
                    SkypeChatSyncAnalyzer.chatTitle, chatsyncFile.Begin, chatsyncFile.End, Path.GetFileName(chatsyncFilePath)), false));

                foreach (SkypeChatsyncMessage message in chatsyncFile.Messages)
                {
                    // Each message keeps its own time, and its text is prefixed by the sender's
                    // numeric id, giving for example [User identification "42"] hello.
                    contact.Messages.Add(new Message(chatsyncFile.Uin, profile.Uin, false, message.Time,
                        string.Format(SkypeChatSyncAnalyzer.chatUserID, message.UserID, message.Text), false));
                }

                history.Contacts.Add(contact);
                // Dictionary.Add throws ArgumentException if two contacts of one profile share an
                // Id.
                this.contactIdChatSyncFile.Add(contact.Id, chatsyncFile);
            }

            Logger.Instance().Info(string.Format("Have been extracted {0} messages for profile {1}.", history.AllMessagesCount, profile.NotFormattedUin));

            return history;
        }

        public override IEnumerable<Profile> GetInstalledProfiles()
        {
            string skypeFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SkypeChatSyncAnalyzer.skypeProfilePathName);

            if (Directory.Exists(skypeFolder))
            {
                foreach (string userFolder in Directory.GetDirectories(skypeFolder))
                {
                    string chatsyncFolder = Path.Combine(userFolder, SkypeChatSyncAnalyzer.profileName);

                    if (this.PathLooksLikeProfile(chatsyncFolder))
                    {
                        yield return this.CreateProfile(chatsyncFolder);
                    }
                }
            }
            else
            {
                Logger.Instance().Warning("Folder doesn't exist: " + skypeFolder);
            }
        }

        public override IEnumerable<ImsSearchResult> SearchProfiles(string folderToSearch)
        {
            // Any folder named chatsync at any depth is taken without the PathLooksLikeProfile
            // check, since GetDirectories returns only existing folders.
            foreach (string chatsyncFolder in Directory.GetDirectories(folderToSearch, SkypeChatSyncAnalyzer.profileName, SearchOption.AllDirectories))
            {
                yield return new ImsSearchResult(this.CreateProfile(chatsyncFolder), new string[] { SkypeChatSyncAnalyzer.profileName }, new string[0]);
            }
        }

        public override bool ProfileIsFolder()
        {
            return true;
        }

        public override bool PathLooksLikeProfile(string profilePath)
        {
            return Directory.Exists(profilePath);
        }

        /// <summary>
        /// Profile of a chatsync folder: the folder above it is named by the Skype user.
        /// </summary>
        private Profile CreateProfile(string chatsyncFolder)
        {
            Profile profile = new Profile(this.MessengerType);
            profile.Uin = Path.GetFileName(Path.GetDirectoryName(chatsyncFolder));
            profile.Config.Add(SkypeChatSyncAnalyzer.profileName, chatsyncFolder);

            Logger.Instance().Trace(string.Format("Found profile {0} in folder {1}", profile.Uin, chatsyncFolder));

            return profile;
        }
        #endregion
    }
}
