using System.Windows.Forms;

namespace QQAnalyzer
{
    /// <summary>
    /// A class with program entry point
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Instance of main window
        /// </summary>
        private static MainWindow mainWindow;

        /// <value>Contains icon list for dialog view</value>
        public static ImageList HistoryIcons { get; }
    }
}
