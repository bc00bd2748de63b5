namespace Fennetor.IMAnalyzer
{
    /// <summary>
    /// Contacts generation type.
    /// </summary>
    public enum ContactsGenerationType
    {
        /// <summary>
        /// All contacts generation type.
        /// </summary>
        All,

        /// <summary>
        /// On contacts with history generation type.
        /// </summary>
        HavingHistory,

        /// <summary>
        /// Contacts chosen generation type.
        /// </summary>
        Selected
    }
}
