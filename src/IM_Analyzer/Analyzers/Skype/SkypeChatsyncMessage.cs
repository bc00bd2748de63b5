using System;
using System.Runtime.CompilerServices;
namespace IM_Analyzer.Analyzers.Skype
{
    public sealed class SkypeChatsyncMessage
    {
        #region Constants
        private static readonly byte[] messageBegin;
        private static readonly byte[] messageEnd;
        #endregion

        #region Fields

        private readonly byte[] messageData;
        private string mu;
        private long mv;
        private DateTime mw;
        #endregion

        #region Properties
        public string Text { get; private set; }
        public long UserID { get; private set; }
        public DateTime Time { get; private set; }
        #endregion
    }
}
