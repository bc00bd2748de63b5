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
    public static HistoryManager Instance { get; }
    #endregion
}
