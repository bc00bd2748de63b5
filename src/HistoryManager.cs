/*
 * Keeps the extracted histories in one shared, lazily created instance: each profile's contacts
 * and each contact's messages, both keyed by Guid. AddHistory fills the two dictionaries once a
 * profile has been analyzed. GetContactMessages copies a contact's list and sorts the copy with
 * the comparison chosen through CurrentSortType. Setting CurrentSortType rebuilds the static
 * sortMessages delegate. The static constructor sets it to ByTimeAsc before any other member can
 * run, so sortMessages is never null when messages are fetched.
 */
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
    public static MessageSortType CurrentSortType
    {
        get
        {
            return currentSortType;
        }
        set
        {
            currentSortType = value;
            // The lambda captures value, not the field, so each set builds a new delegate that
            // keeps that order until the next set.
            sortMessages = delegate(Guid contactGuid, List<Message> messages) { messages.Sort(GetComparison(value)); };
        }
    }
    public static HistoryManager Instance
    {
        get
        {
            // Created on first use and reused afterwards.
            if (instance == null)
            {
                instance = new HistoryManager();
            }

            return instance;
        }
    }
    #endregion

    #region Constructors

    static HistoryManager()
    {
        CurrentSortType = MessageSortType.ByTimeAsc;
    }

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
                // The contact's list is stored by reference. A contact that appears again under
                // the same Guid in a later history replaces the earlier list.
                ContactHistory[contact.Guid] = contact.Messages;
            }
        }

        // Adding a profile again replaces its earlier contact list, and a null history leaves the
        // profile with an empty one.
        ProfileContacts[profile.Guid] = contacts;
    }

    /// <summary>
    /// Gets a contact's messages in the current sort order.
    /// </summary>
    public List<Message> GetContactMessages(Guid contactGuid)
    {
        // Throws KeyNotFoundException for a Guid that AddHistory never stored. Because the sort
        // works on a copy, the stored list keeps its extraction order.
        List<Message> messages = new List<Message>(ContactHistory[contactGuid]);
        sortMessages(contactGuid, messages);
        return messages;
    }

    private static Comparison<Message> GetComparison(MessageSortType sortType)
    {
        switch (sortType)
        {
            case MessageSortType.ReceivedFirst:
                // Messages with Sent false come first because false compares below true, and ties
                // are ordered by time. For example, a received message at 10:00 comes before a
                // sent one at 9:00.
                return (first, second) => first.Sent != second.Sent ? first.Sent.CompareTo(second.Sent) : first.DateTime.CompareTo(second.DateTime);
            case MessageSortType.SentFirst:
                // Reversing the Sent comparison puts sent messages first; ties are still ordered
                // oldest first.
                return (first, second) => first.Sent != second.Sent ? second.Sent.CompareTo(first.Sent) : first.DateTime.CompareTo(second.DateTime);
            case MessageSortType.ByTimeDesc:
                return (first, second) => second.DateTime.CompareTo(first.DateTime);
            case MessageSortType.ByTextAsc:
                // List.Sort is not stable, so messages with equal text may come out in any order.
                return (first, second) => string.Compare(first.Text, second.Text, StringComparison.CurrentCulture);
            case MessageSortType.ByTextDesc:
                return (first, second) => string.Compare(second.Text, first.Text, StringComparison.CurrentCulture);
            default:
                // ByTimeAsc, and any value not listed above, sorts oldest first.
                return (first, second) => first.DateTime.CompareTo(second.DateTime);
        }
    }
    #endregion
}
