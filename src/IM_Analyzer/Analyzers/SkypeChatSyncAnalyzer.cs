using System.Collections.Generic;
using IM_Analyzer.Analyzers.Skype;

using QQAnalyzer;

namespace IM_Analyzer.Analyzers
{
    internal sealed class SkypeChatSyncAnalyzer : BaseAnalyzer
    {
        #region Constants

        private const string profileName = "chatsync";
        private const string skypeProfilePathName = "Skype";

        private const string chatTitle =
            "[CHAT was performed at \"{0}\"  to  \"{1}\"  file name - \"{2}\"]";
        private const string chatUserID =
            "[User identification \"{0}\"] {1}";
        #endregion

        #region Fields
        private readonly Dictionary<string, SkypeChatsyncFile> contactIdChatSyncFile;
        #endregion
    }
}
