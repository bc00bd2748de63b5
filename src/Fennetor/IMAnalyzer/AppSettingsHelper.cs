namespace Fennetor.IMAnalyzer
{
    using System;
    using System.IO;

    /// <summary>
    /// Object container for work with application settings.
    /// </summary>
    internal static class AppSettingsHelper
    {
        /// <summary>
        /// Language application setting key.
        /// </summary>
        public const string LanguageAppKey = "Language";

        /// <summary>
        /// ANSI code page application setting key.
        /// </summary>
        public const string DefaultEncodingAppKey = "DefaultEncoding";

        /// <summary>
        /// File of the application settings, a "key=value" pair a line, in the program's application data.
        /// </summary>
        private const string settingsFile = "Settings.txt";

        /// <summary>
        /// Gets an application setting.
        /// </summary>
        /// <param name="key">Setting key.</param>
        /// <returns>Value of the setting, null when it isn't set.</returns>
        public static string GetValue(string key)
        {
            string file = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Path.Combine(ProductConstants.ProductName, settingsFile));

            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.StartsWith(key + "="))
                    {
                        return line.Substring(key.Length + 1).Trim();
                    }
                }
            }

            return null;
        }
    }
}
