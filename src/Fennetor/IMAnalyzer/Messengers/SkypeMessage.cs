/*
 * Abstract record for one Skype message: sender user name and display name, body, send time,
 * history id, conversation type, and a validity flag with a reason for rejection, exposed through
 * ISkypeMessage. Callers can read every value, but only a derived class can write them, through
 * the protected setters, as it fills a message from a history record. Validity is a plain flag
 * that the derived class sets; nothing here works it out from the other fields.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// SkypeMessage base class.
    /// </summary>
    internal abstract class SkypeMessage : ISkypeMessage
    {
        /// <summary>
        /// Message body.
        /// </summary>
        private string content;

        /// <summary>
        /// Time that message was sent.
        /// </summary>
        private DateTime time;

        /// <summary>
        /// Message Id in history.
        /// </summary>
        private string id;

        /// <summary>
        /// Message sender username.
        /// </summary>
        private string userName;

        /// <summary>
        /// Message sender display name.
        /// </summary>
        private string displayName;

        /// <summary>
        /// Skype conversation type (Chat, SMS, Call).
        /// </summary>
        private SkypeType skypeType;

        /// <summary>
        /// Is message valid and could be added to messages base.
        /// </summary>
        private bool isValid;

        /// <summary>
        /// Reason for client to reject message.
        /// </summary>
        private string whyInvalid;

        /// <summary>
        /// Gets a value indicating whether message has content.
        /// </summary>
        public bool HasContent
        {
            // Returns false for a null body and for an empty one, so a message whose Content was
            // never assigned counts as having no content, while Content itself would return null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !string.IsNullOrEmpty(content); }
        }

        /// <summary>
        /// Gets message body.
        /// </summary>
        public string Content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the stored body as is; it stays null until a derived class assigns it.
                return content;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                content = value;
            }
        }

        /// <summary>
        /// Gets time that message was sent.
        /// </summary>
        public DateTime Time
        {
            // The backing field defaults to DateTime.MinValue, so a message whose time was never
            // set reports that value rather than failing.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return time;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                time = value;
            }
        }

        /// <summary>
        /// Gets Message Id in history base.
        /// </summary>
        public string Id
        {
            // Id and UserName are plain strings with no format check here, and they stay null
            // until a derived class sets them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return id;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                id = value;
            }
        }

        /// <summary>
        /// Gets username of message sender.
        /// </summary>
        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return userName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Gets display name of message sender.
        /// </summary>
        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                displayName = value;
            }
        }

        /// <summary>
        /// Gets skype connection type (Chat, SMS, Call).
        /// </summary>
        public SkypeType SkypeType
        {
            // SkypeType defaults to the enum's zero value until a derived class assigns the real
            // conversation type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return skypeType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                skypeType = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether message is valid.
        /// </summary>
        public bool IsValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isValid;
            }

            // isValid starts as false, so a message counts as invalid until a derived class marks
            // it valid on purpose.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                isValid = value;
            }
        }

        /// <summary>
        /// Gets reason of message invalidation for client.
        /// </summary>
        public string WhyInvalid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return whyInvalid;
            }

            // Setting IsValid neither fills nor clears this reason, so a derived class has to keep
            // the two consistent by setting both.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                whyInvalid = value;
            }
        }
    }
}
