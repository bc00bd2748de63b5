/*
 * Holds the path of one task's diagnostics log, a txt file in the Logs folder of the program's
 * application data, and appends lines to it.
 */
namespace Fennetor.IMAnalyzer
{
    using System;
    using System.IO;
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
        /// Initializes a new instance of the TaskLogger class.
        /// </summary>
        /// <param name="taskName">Name of the task, the start of the log file name.</param>
        public TaskLogger(string taskName)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Path.Combine(ProductConstants.ProductName, logsFolder));
            Directory.CreateDirectory(folder);
            logFile = Path.Combine(
                folder,
                string.Format("{0} {1:yyyy-MM-dd HH-mm-ss} {2}.{3}", taskName, DateTime.Now, Guid.NewGuid().ToString("N").Substring(0, 8), logExtension));
        }

        /// <summary>
        /// Gets log file where diagnostics will be written.
        /// </summary>
        public string LogFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the stored path unchanged.
                return logFile;
            }
        }

        /// <summary>
        /// Appends a line to the log.
        /// </summary>
        /// <param name="level">Level of the line.</param>
        /// <param name="text">Text of the line.</param>
        public void Write(string level, string text)
        {
            lock (this)
            {
                File.AppendAllText(logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, level, text, Environment.NewLine));
            }
        }
    }
}
