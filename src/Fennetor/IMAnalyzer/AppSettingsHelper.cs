namespace Fennetor.IMAnalyzer
{
    using System;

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
    }
}
