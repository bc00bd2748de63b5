/*
 * XML version of the shared history exporter, with "xml" as the default file extension: a History
 * element for the profile, a Contact element for each contact, and a Message element for each
 * message, with its time and direction (in or out) as attributes and its text as content.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Security;

    /// <summary>
    /// XML histoy format exporter.
    /// </summary>
    internal sealed class XmlExporter : BaseHistoryExporter
    {
        /// <summary>
        /// Gets default extension.
        /// </summary>
        protected override string DefaultExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "xml"; }
        }

        /// <summary>
        /// Opens the document and the History element.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="profile">Profile exported.</param>
        protected override void GenerateHeader(StreamWriter writer, Profile profile)
        {
            writer.WriteLine("<?xml version=\"1.0\" encoding=\"{0}\"?>", writer.Encoding.WebName);
            writer.WriteLine("<History Messenger=\"{0}\" Uin=\"{1}\">", profile.MessengerType, SecurityElement.Escape(profile.Uin));
        }

        /// <summary>
        /// Opens the Contact element.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="contact">Contact exported.</param>
        protected override void GenerateContactHeader(StreamWriter writer, Contact contact)
        {
            writer.WriteLine("  <Contact Uin=\"{0}\" Name=\"{1}\">", SecurityElement.Escape(contact.Uin), SecurityElement.Escape(contact.DisplayName));
        }

        /// <summary>
        /// Writes the Message element.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="message">Message exported.</param>
        protected override void GenerateMessage(StreamWriter writer, Message message)
        {
            writer.WriteLine("    <Message Time=\"{0}\" Direction=\"{1}\">{2}</Message>", SecurityElement.Escape(FormatTime(message.DateTime)), message.Sent ? "out" : "in", SecurityElement.Escape(message.Text));
        }

        /// <summary>
        /// Closes the Contact element.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="contact">Contact exported.</param>
        protected override void GenerateContactFooter(StreamWriter writer, Contact contact)
        {
            writer.WriteLine("  </Contact>");
        }

        /// <summary>
        /// Closes the History element.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="profile">Profile exported.</param>
        protected override void GenerateFooter(StreamWriter writer, Profile profile)
        {
            writer.WriteLine("</History>");
        }
    }
}
