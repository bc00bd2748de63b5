namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Object container for contacts operation options.
    /// </summary>
    public sealed class ChosenContactsOptions
    {
        /// <summary>
        /// Contacts generation type: first n contacts, contacts with history, all contacts.
        /// </summary>
        [XmlElement(DataType = "int")]
        public ContactsGenerationType GenerationType;

        /// <summary>
        /// Selected contacts.
        /// </summary>
        [XmlIgnore]
        public List<Guid> ChosenContacts;
    }
}
