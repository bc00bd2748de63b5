/*
 * Plain-text version of the shared history exporter, with "txt" as the default file extension: a
 * line for the profile, a line for each contact, and a line for each message with its time, its
 * sender and its text.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Text histoy format exporter.
    /// </summary>
    internal sealed class TextExporter : BaseHistoryExporter
    {
        /// <summary>
        /// Gets default extension.
        /// </summary>
        protected override string DefaultExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "txt"; }
        }

        /// <summary>
        /// Writes the profile line.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="profile">Profile exported.</param>
        protected override void GenerateHeader(StreamWriter writer, Profile profile)
        {
            writer.WriteLine("{0} {1}", profile.MessengerType, profile.Uin);
        }

        /// <summary>
        /// Writes the contact line.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="contact">Contact exported.</param>
        protected override void GenerateContactHeader(StreamWriter writer, Contact contact)
        {
            writer.WriteLine();
            writer.WriteLine("{0} ({1})", contact.DisplayName, contact.Uin);
        }

        /// <summary>
        /// Writes the message line.
        /// </summary>
        /// <param name="writer">Target file.</param>
        /// <param name="message">Message exported.</param>
        protected override void GenerateMessage(StreamWriter writer, Message message)
        {
            writer.WriteLine("{0} {1}: {2}", FormatTime(message.DateTime), message.Sent ? currentProfile.Uin : currentContact.DisplayName, message.Text);
        }
    }
}
