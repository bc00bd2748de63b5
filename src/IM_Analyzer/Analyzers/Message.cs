using System;

namespace IM_Analyzer.Analyzers
{
    /// <summary>
    /// One message of a contact's history.
    /// </summary>
    internal class Message
    {
        #region Fields

        public readonly Guid Guid = Guid.NewGuid();

        /// <summary>
        /// Uin the message is kept under.
        /// </summary>
        public readonly string Uin;

        /// <summary>
        /// Uin of the profile, where the analyzer gives it.
        /// </summary>
        public readonly string ProfileUin;

        public readonly bool Sent;
        public readonly DateTime DateTime;
        public readonly string Text;
        public readonly bool Deleted;
        #endregion

        #region Constructors

        protected Message()
        {
        }

        public Message(string uin, string profileUin, bool sent, DateTime dateTime, string text, bool deleted)
        {
            this.Uin = uin;
            this.ProfileUin = profileUin;
            this.Sent = sent;
            this.DateTime = dateTime;
            this.Text = text;
            this.Deleted = deleted;
        }

        public Message(string uin, bool sent, DateTime dateTime, string text, bool deleted)
            : this(uin, null, sent, dateTime, text, deleted)
        {
        }

        public Message(string uin, bool sent, string dateTime, string text, bool deleted)
            : this(uin, null, sent, DateTime.Parse(dateTime), text, deleted)
        {
        }
        #endregion
    }
}
