using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace IM_Analyzer.Analyzers.Skype
{
    public class SkypeChatsyncFile
    {
        #region Constants
        private static readonly byte[] messageBegin;

        private static readonly byte[] endMessageFlag;

        private static readonly byte[] dateTimeBegin;

        private static readonly byte[] dateTimeEndChat;

        private static readonly byte[] usersStart;

        private static readonly byte[] usersEnd;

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

        #region Properties
        public IEnumerable<SkypeChatsyncMessage> Messages { get; }
        public DateTime Begin { get; }
        public DateTime End { get; }
        public IList<string> Users { get; }
        public string UserNames { get; private set; }
        public string Uin { get; private set; }
        #endregion
    }
}
