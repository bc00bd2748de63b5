/*
 * Holds one message of an older Skype format as raw byte arrays for contents, timestamp,
 * direction, user name and display name, together with a decoded direction flag that the read-only
 * Sent property exposes.
 */
using System.Diagnostics.CodeAnalysis;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules",
        "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Readability is more important in this case.")]
    internal sealed class OldSkypeMessage : SkypeMessage
    {
        /// <summary>
        /// Message author type: sent = true; received = false
        /// </summary>
        private bool sent;

        /// <summary>
        /// Message contents readed from dbs.dat
        /// </summary>
        private byte[] contentsIndicator;

        /// <summary>
        /// Timestamp bytes readed from dbs.dat
        /// </summary>
        private byte[] timeIndicator;

        /// <summary>
        /// Message author type readed from dbs.dat
        /// </summary>
        private byte[] directionIndicator;

        /// <summary>
        /// Message author username readed from dbs.dat
        /// </summary>
        private byte[] userNameIndicator;

        /// <summary>
        /// Message author "DisplayName" readed from dbs.dat
        /// </summary>
        private byte[] displayNameIndicator;

        /// <summary>
        /// Gets a value indicating whether user sent this message or received one.
        /// </summary>
        /// <value><c>true</c> if messages was sent by user, <c>false</c> if received.</value>
        public bool Sent
        {
            get { return this.sent; }
        }
    }
}
