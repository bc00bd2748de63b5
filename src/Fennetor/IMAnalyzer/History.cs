namespace Fennetor.IMAnalyzer
{
    using System.Collections.Generic;

    /// <summary>
    /// Object holder for messages and their contacts.
    /// </summary>
    internal class History
    {
        /// <summary>
        /// Message for every contact list.
        /// </summary>
        public IDictionary<string, IList<Message>> Messages;

        /// <summary>
        /// Contacts dictionary by id.
        /// </summary>
        public IDictionary<string, Contact> Contacts;
    }
}
