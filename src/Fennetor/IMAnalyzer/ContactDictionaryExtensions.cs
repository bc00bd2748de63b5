namespace Fennetor.IMAnalyzer
{
    using System.Collections.Generic;

    /// <summary>
    /// Adding contacts to a history's contacts dictionary.
    /// </summary>
    internal static class ContactDictionaryExtensions
    {
        /// <summary>
        /// Adds contact under its id.
        /// </summary>
        /// <param name="contacts">Contacts dictionary by id.</param>
        /// <param name="contact">Contact to add.</param>
        public static void Add(this IDictionary<string, Contact> contacts, Contact contact)
        {
            contacts.Add(contact.Id, contact);
        }
    }
}
