using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace IM_Analyzer.Analyzers.Skype
{
    /// <summary>
    /// One chat of Skype's chatsync folder.
    /// </summary>
    /// <remarks>
    /// Its parts stand between marker bytes: 0xFE and a letter before a part, 0xFF and the same letter after
    /// it (neither byte occurs in UTF-8 text). U: the users' Skype names, split by spaces; D: the chat's times
    /// in seconds since 1970 (UTC) as decimal text, split by spaces; M: a message, as SkypeChatsyncMessage
    /// reads it.
    /// </remarks>
    public class SkypeChatsyncFile
    {
        #region Constants
        private static readonly byte[] messageBegin = { 0xFE, (byte)'M' };

        private static readonly byte[] endMessageFlag = { 0xFF, (byte)'M' };

        private static readonly byte[] dateTimeBegin = { 0xFE, (byte)'D' };

        private static readonly byte[] dateTimeEndChat = { 0xFF, (byte)'D' };

        private static readonly byte[] usersStart = { 0xFE, (byte)'U' };

        private static readonly byte[] usersEnd = { 0xFF, (byte)'U' };

        #endregion

        #region Fields

        private readonly string chatsyncFilePath;

        private readonly IList<SkypeChatsyncMessage> messages;
        private readonly List<byte> fileBytes;
        private readonly List<DateTime> dates;
        private readonly List<string> users;

        private string me;
        private string mf;
        #endregion

        #region Constructors
        public SkypeChatsyncFile(string chatsyncFilePath)
        {
            this.chatsyncFilePath = chatsyncFilePath;
            this.fileBytes = new List<byte>(File.ReadAllBytes(chatsyncFilePath));
            this.messages = new List<SkypeChatsyncMessage>();
            this.dates = new List<DateTime>();
            this.users = new List<string>();

            foreach (byte[] part in SkypeChatsyncFile.Parts(this.fileBytes, SkypeChatsyncFile.usersStart, SkypeChatsyncFile.usersEnd))
            {
                this.users.AddRange(SkypeChatsyncFile.Words(part));
            }

            foreach (byte[] part in SkypeChatsyncFile.Parts(this.fileBytes, SkypeChatsyncFile.dateTimeBegin, SkypeChatsyncFile.dateTimeEndChat))
            {
                foreach (string time in SkypeChatsyncFile.Words(part))
                {
                    this.dates.Add(SkypeChatsyncFile.ToDateTime(time));
                }
            }

            foreach (byte[] part in SkypeChatsyncFile.Parts(this.fileBytes, SkypeChatsyncFile.messageBegin, SkypeChatsyncFile.endMessageFlag))
            {
                this.messages.Add(new SkypeChatsyncMessage(part));
            }

            this.UserNames = string.Join(", ", this.users.ToArray());
            this.Uin = Path.GetFileNameWithoutExtension(chatsyncFilePath);
        }
        #endregion

        #region Properties
        public IEnumerable<SkypeChatsyncMessage> Messages { get { return this.messages; } }
        public DateTime Begin { get { return this.dates.Min(); } }
        public DateTime End { get { return this.dates.Max(); } }
        public IList<string> Users { get { return this.users; } }
        public string UserNames { get; private set; }
        public string Uin { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Index of the marker's first byte at or after start, or -1.
        /// </summary>
        internal static int IndexOf(IList<byte> bytes, byte[] marker, int start)
        {
            for (int index = start; index <= bytes.Count - marker.Length; index++)
            {
                int matched = 0;

                while ((matched < marker.Length) && (bytes[index + matched] == marker[matched]))
                {
                    matched++;
                }

                if (matched == marker.Length)
                {
                    return index;
                }
            }

            return -1;
        }

        internal static DateTime ToDateTime(string unixTime)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(unixTime)).ToLocalTime();
        }

        /// <summary>
        /// The UTF-8 text's words, split by spaces.
        /// </summary>
        private static string[] Words(byte[] text)
        {
            return Encoding.UTF8.GetString(text).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Each part between the begin and end markers.
        /// </summary>
        private static IEnumerable<byte[]> Parts(List<byte> bytes, byte[] begin, byte[] end)
        {
            int position = 0;

            while ((position = SkypeChatsyncFile.IndexOf(bytes, begin, position)) >= 0)
            {
                position += begin.Length;
                int partEnd = SkypeChatsyncFile.IndexOf(bytes, end, position);

                yield return bytes.GetRange(position, partEnd - position).ToArray();
                position = partEnd;
            }
        }
        #endregion
    }
}
