using System;
using System.Drawing;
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

        static Program()
        {
            // Blank placeholders under the names the tree asks for: the program ships no icons.
            HistoryIcons = new ImageList();
            foreach (string name in Enum.GetNames(typeof(MessengerType)))
            {
                HistoryIcons.Images.Add(name, new Bitmap(16, 16));
            }
            foreach (string name in new string[] { "MainLevelIcon", "generateot", "search" })
            {
                HistoryIcons.Images.Add(name, new Bitmap(16, 16));
            }
        }

        /// <summary>
        /// Checks the licence (and, on Windows, starts the native copy protection), welcomes the user and runs the main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            NativeStartup.Startup(false, Environment.OSVersion.Platform == PlatformID.Win32NT);

            using (WelcomeForm welcomeForm = new WelcomeForm())
            {
                welcomeForm.ShowDialog();
            }

            mainWindow = new MainWindow();
            Application.Run(mainWindow);
        }
    }
}
