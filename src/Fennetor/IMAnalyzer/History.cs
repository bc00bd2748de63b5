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

        /// <summary>
        /// Uin of the profile the history belongs to.
        /// </summary>
        public readonly string Uin;

        /// <summary>
        /// Initializes a new instance of the History class.
        /// </summary>
        /// <param name="uin">Uin of the profile.</param>
        public History(string uin)
        {
            Uin = uin;
            Messages = new Dictionary<string, IList<Message>>();
            Contacts = new Dictionary<string, Contact>();
        }

        /// <summary>
        /// Gets count of messages of all contacts.
        /// </summary>
        public int AllMessagesCount
        {
            get
            {
                int count = 0;

                foreach (Contact contact in Contacts.Values)
                {
                    count += contact.Messages.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Finds contact by its uin.
        /// </summary>
        /// <param name="uin">Contact uin.</param>
        /// <returns>Contact or null.</returns>
        public Contact GetContactByUin(string uin)
        {
            foreach (Contact contact in Contacts.Values)
            {
                if (contact.Uin == uin)
                {
                    return contact;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds message to the contact of given uin, adding the contact first if it is new.
        /// </summary>
        /// <param name="messengerType">Messenger type.</param>
        /// <param name="uin">Uin the message is kept under.</param>
        /// <param name="contactUin">Contact uin.</param>
        /// <param name="firstName">Contact first name.</param>
        /// <param name="lastName">Contact last name.</param>
        /// <param name="nickName">Contact nick.</param>
        /// <param name="sent">True if message was sent by profile owner.</param>
        /// <param name="dateTime">Message time.</param>
        /// <param name="text">Message text.</param>
        /// <param name="deleted">True if message was deleted.</param>
        public void AddMessage(
            MessengerType messengerType,
            string uin,
            string contactUin,
            string firstName,
            string lastName,
            string nickName,
            bool sent,
            string dateTime,
            string text,
            bool deleted)
        {
            Contact contact = GetContactByUin(contactUin);

            if (contact == null)
            {
                contact = new Contact(messengerType, contactUin, contactUin, firstName, lastName, nickName);
                Contacts.Add(contact);
            }

            contact.Messages.Add(new Message(uin, sent, dateTime, text, deleted));
        }
    }
}
