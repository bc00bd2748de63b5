using System;
using System.Runtime.CompilerServices;
using System.Text;
namespace IM_Analyzer.Analyzers.Skype
{
    /// <summary>
    /// One message of a chatsync file.
    /// </summary>
    /// <remarks>
    /// Its data: the sender's user id and the time in seconds since 1970 (UTC), as decimal text split by a
    /// space, then the UTF-8 text between 0xFE 'T' and 0xFF 'T'.
    /// </remarks>
    public sealed class SkypeChatsyncMessage
    {
        #region Constants
        private static readonly byte[] messageBegin = { 0xFE, (byte)'T' };
        private static readonly byte[] messageEnd = { 0xFF, (byte)'T' };
        #endregion

        #region Fields

        private readonly byte[] messageData;
        private string mu;
        private long mv;
        private DateTime mw;
        #endregion

        #region Constructors
        public SkypeChatsyncMessage(byte[] messageData)
        {
            this.messageData = messageData;

            int textBegin = SkypeChatsyncFile.IndexOf(messageData, SkypeChatsyncMessage.messageBegin, 0);
            int textEnd = SkypeChatsyncFile.IndexOf(messageData, SkypeChatsyncMessage.messageEnd, textBegin);
            string[] userAndTime = Encoding.UTF8.GetString(messageData, 0, textBegin).Split(' ');

            this.UserID = long.Parse(userAndTime[0]);
            this.Time = SkypeChatsyncFile.ToDateTime(userAndTime[1]);
            textBegin += SkypeChatsyncMessage.messageBegin.Length;
            this.Text = Encoding.UTF8.GetString(messageData, textBegin, textEnd - textBegin);
        }
        #endregion

        #region Properties
        public string Text { get; private set; }
        public long UserID { get; private set; }
        public DateTime Time { get; private set; }
        #endregion
    }
}
