using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using IM_Analyzer.Analyzers;

internal sealed class HistoryManager
{
    #region Delegates

    public delegate void SortMessages(Guid contactGuid, List<Message> messages);
    #endregion

    #region Fields

    public Dictionary<MessengerType, IList<Profile>> AnalyzerProfiles;

    public Dictionary<Guid, IList<Message>> ContactHistory;
    public Dictionary<Guid, IList<Contact>> ProfileContacts;

    private static SortMessages sortMessages;

    private static MessageSortType currentSortType;

    private static HistoryManager instance;
    #endregion

    #region Properties
    public static MessageSortType СurrentSortType { get; }
    public static HistoryManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HistoryManager();
            }

            return instance;
        }
    }
    #endregion

    #region Constructors

    private HistoryManager()
    {
        AnalyzerProfiles = new Dictionary<MessengerType, IList<Profile>>();
        ContactHistory = new Dictionary<Guid, IList<Message>>();
        ProfileContacts = new Dictionary<Guid, IList<Contact>>();
    }
    #endregion

    #region Methods

    /// <summary>
    /// Keeps the contacts of an extracted profile and each contact's messages; a profile without history gets no contacts.
    /// </summary>
    public void AddHistory(Profile profile, History history)
    {
        List<Contact> contacts = new List<Contact>();

        if (history != null)
        {
            foreach (Contact contact in history.Contacts.Values)
            {
                contacts.Add(contact);
                ContactHistory[contact.Guid] = contact.Messages;
            }
        }

        ProfileContacts[profile.Guid] = contacts;
    }
    #endregion
}
