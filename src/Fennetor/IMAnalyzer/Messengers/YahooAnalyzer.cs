namespace Fennetor.IMAnalyzer.Messengers
{
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Estimator of yahoo history.
    /// </summary>
    internal sealed class YahooAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of subdir that contains all profiles.
        /// </summary>
        private const string profileDirName = "Profiles";

        /// <summary>
        /// Name of subdir with history archive.
        /// </summary>
        private const string archiveDirName = "Archive";

        /// <summary>
        /// Name of subdir with message history.
        /// </summary>
        private const string messagesDirName = "Messages";

        /// <summary>
        /// File extension of Yahoo message base.
        /// </summary>
        private const string yahooHistoryFileExtension = "dat";

        /// <summary>
        /// Possible subfolders in Yahoo client profile folders.
        /// </summary>
        private readonly string[] yahooDirKnownKeys = new string[] { profileDirName, archiveDirName, messagesDirName };

        /// <summary>
        /// Ordinary yahoo profile values.
        /// </summary>
        private readonly string empiricOne = "Messenger_default_Archive";

        /// <summary>
        /// Yahoo profile at Windows 7.
        /// </summary>
        private readonly string empiricTwo = "Messenger_default";

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics = new List<string>();

        /// <summary>
        /// Extracts history from old yahoo profile.
        /// </summary>
        /// <param name="profileDir">Directory where history is located.</param>
        /// <param name="profileName">Profile name.</param>
        /// <returns>True if success.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern int ExtractYahoo(string profileDir, string profileName);

        /// <summary>
        /// Opens message base file of old yahoo messenger.
        /// </summary>
        /// <param name="extractorId">Yahoo extractor instance identifier.</param>
        /// <param name="historyFilePath">Path to history file.</param>
        /// <returns>True if success.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool OpenYahooHistoryFile(int extractorId, string historyFilePath);

        /// <summary>
        /// Reads message from old yahoo history file, encoded with UTF-8.
        /// </summary>
        /// <param name="helperInstanceId">Yahoo extractor instance identifier.</param>
        /// <param name="sent">Flag normal returns if message is outcome.</param>
        /// <param name="time">Time message was sent.</param>
        /// <param name="text">Text of message.</param>
        /// <returns>True if message normal read.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool GetNextYahooMessage(
            int helperInstanceId,
            out bool sent,
            out int time,
            [MarshalAs(UnmanagedType.BStr)] out string text);

        /// <summary>
        /// Returns a value indicating whether end of history file has reached.
        /// </summary>
        /// <param name="extractorInstanceId">Yahoo extractor instance identifier.</param>
        /// <returns>True if end of history file has reached.</returns>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern bool HistoryEndReached(int extractorInstanceId);

        /// <summary>
        /// Resets history end flag.
        /// </summary>
        /// <param name="extractorInstanceId">Yahoo extractor instance identifier.</param>
        [DllImport("Unmanaged.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static extern void FlushHistoryEndFlag(int extractorInstanceId);
    }
}
