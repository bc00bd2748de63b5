/*
 * Background task named "messages searching". For one session it searches the messages of a list
 * of key abstractions with a word list, a word regex or a custom regex. It keeps the total message
 * count and the current position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using QQAnalyzer;

namespace QQ_Analyzer
{
    internal sealed class SearchTask : BaseTask
    {
        private List<KeyAbstraction> keyAbstractionList;
        private SearchOptions options;

        private List<string> searchWords;
        private Regex wordsSearch;
        private Regex customSearch;

        private Guid searchSessionGuid;

        private int totalMessages;
        private int currentMessage;

        /// <param name="keyAbstractions">The extracted profiles to search in.</param>
        public SearchTask(IEnumerable<KeyAbstraction> keyAbstractions, SearchOptions options)
        {
            this.keyAbstractionList = new List<KeyAbstraction>(keyAbstractions);
            this.options = options;
        }

        public override string TaskName
        {
            get
            {
                return "messages searching";
            }
        }

        /// <summary>
        /// Key of the task's session in SearchManager.SearchSessionList, once the task runs.
        /// </summary>
        public Guid SearchSessionGuid
        {
            get { return this.searchSessionGuid; }
        }

        /// <summary>
        /// Searches the messages that HistoryManager holds for the key abstractions. Each profile with
        /// matches gets a SearchProfile in the session, and HistoryManager holds its SearchContacts
        /// with their matching messages.
        /// </summary>
        public override void RunTask()
        {
            this.PrepareSearch();
            SearchSession session = new SearchSession(this.options, this.keyAbstractionList);
            this.searchSessionGuid = session.Guid;
            SearchManager.Instance.SearchSessionList[session.Guid] = session;

            HistoryManager historyManager = HistoryManager.Instance;
            List<Profile> profiles = new List<Profile>();
            this.totalMessages = 0;
            this.currentMessage = 0;

            foreach (KeyAbstraction keyAbstraction in this.keyAbstractionList)
            {
                Profile profile = keyAbstraction as Profile;

                if (profile != null && historyManager.ProfileContacts.ContainsKey(profile.Guid))
                {
                    profiles.Add(profile);

                    foreach (Contact contact in historyManager.ProfileContacts[profile.Guid])
                    {
                        this.totalMessages += historyManager.ContactHistory[contact.Guid].Count;
                    }
                }
            }

            foreach (Profile profile in profiles)
            {
                History found = new History(profile.Uin);

                foreach (Contact contact in historyManager.ProfileContacts[profile.Guid])
                {
                    SearchContact searchContact = new SearchContact(contact);

                    foreach (Message message in historyManager.ContactHistory[contact.Guid])
                    {
                        if ((this.customSearch ?? this.wordsSearch).IsMatch(message.Text))
                        {
                            searchContact.Messages.Add(message);
                        }

                        this.currentMessage++;
                        this.ReportProgress(this.TaskName, this.currentMessage * 100 / this.totalMessages);
                    }

                    if (searchContact.Messages.Count > 0)
                    {
                        found.Contacts.Add(searchContact);
                    }
                }

                if (found.Contacts.Count > 0)
                {
                    SearchProfile searchProfile = new SearchProfile(profile);
                    historyManager.AddHistory(searchProfile, found);
                    session.ProfilesWithFoundMessages.Add(searchProfile);
                    Logger.Instance().Info(string.Format("Found {0} messages in profile {1}", found.AllMessagesCount, profile.Uin));
                }
            }
        }

        public override bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck)
        {
            return keyAbstractionToCheck.KeyAbstractionType == KeyAbstractionType.Profile
                || keyAbstractionToCheck.KeyAbstractionType == KeyAbstractionType.MessengerDesignation;
        }

        /// <summary>
        /// Makes the expression of the search: the custom one, or one that finds any of the search
        /// words in a text, ignoring case.
        /// </summary>
        private void PrepareSearch()
        {
            if (this.options.SearchType == SearchType.Regexp)
            {
                this.customSearch = new Regex(this.options.SearchString);
                return;
            }

            this.searchWords = new List<string>(this.options.SearchType == SearchType.File
                ? File.ReadAllText(this.options.SearchString).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                : new string[] { this.options.SearchString });

            if (this.searchWords.Count == 0)
            {
                throw new ArgumentException(string.Format("No words to search for in {0}", this.options.SearchString));
            }

            this.wordsSearch = new Regex(string.Join("|", this.searchWords.ConvertAll(Regex.Escape)), RegexOptions.IgnoreCase);
        }
    }
}
