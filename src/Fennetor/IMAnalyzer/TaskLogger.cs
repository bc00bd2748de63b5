/*
 * Holds the path of one task's diagnostics log; constants name a Logs folder and a txt extension
 * for where such files go.
 */
namespace Fennetor.IMAnalyzer
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Diagnostics of messenger task.
    /// </summary>
    internal sealed class TaskLogger
    {
        /// <summary>
        /// Folder for logs.
        /// </summary>
        private const string logsFolder = "Logs";

        /// <summary>
        /// Log file extension.
        /// </summary>
        private const string logExtension = "txt";

        /// <summary>
        /// Log file where diagnostics will be written.
        /// </summary>
        private string logFile;

        /// <summary>
        /// Gets log file where diagnostics will be written.
        /// </summary>
        public string LogFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the stored path unchanged; it stays null until it is assigned.
                return logFile;
            }
        }
    }
}
