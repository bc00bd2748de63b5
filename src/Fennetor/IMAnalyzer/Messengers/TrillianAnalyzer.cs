namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml.XPath;
    using Microsoft.Win32;

    /// <summary>
    /// Analyzer of trillian history.
    /// </summary>
    internal sealed class TrillianAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of subdir with Trillian client binaries.
        /// </summary>
        private const string uninstallKeyBranch = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Trillian";

        /// <summary>
        /// Name of Trillian uninstall command key value.
        /// </summary>
        private const string uninstallKeyName = "UninstallString";

        /// <summary>
        /// Name of subdir with profiles.
        /// </summary>
        private const string profilesSubDir = "Users";

        /// <summary>
        /// Name of subdir contained Trillian settings folder in application data directory.
        /// </summary>
        private const string profilesAppDataSubdir = "Trillian\\users\\";

        /// <summary>
        /// Name of subdir contained Trillian default settings in application data directory.
        /// </summary>
        private const string defaultSubDir = "default";

        /// <summary>
        /// Name of subdir contained Trillian default settings log files in application data directory.
        /// </summary>
        private const string logsSubDir = "logs";

        /// <summary>
        /// Name of subdir of AIM protocol.
        /// </summary>
        private const string aimSubDir = "AIM";

        /// <summary>
        /// Name of subdir of Facebook protocol.
        /// </summary>
        private const string facebookSubDir = "FACEBOOK";

        /// <summary>
        /// Name of subdir of Google protocol.
        /// </summary>
        private const string googleSubDir = "GOOGLE";

        /// <summary>
        /// Name of subdir of ICQ protocol.
        /// </summary>
        private const string icqSubDir = "ICQ";

        /// <summary>
        /// Name of subdir of MSN protocol.
        /// </summary>
        private const string msnSubDir = "MSN";

        /// <summary>
        /// Name of subdir of My Space protocol.
        /// </summary>
        private const string mySpaceSubDir = "MYSPACE";

        /// <summary>
        /// Name of subdir of Skype protocol.
        /// </summary>
        private const string skypeSubDir = "SKYPE";

        /// <summary>
        /// Name of subdir of Twitter protocol.
        /// </summary>
        private const string twitterSubDir = "TWITTER";

        /// <summary>
        /// Name of subdir of Yahoo protocol.
        /// </summary>
        private const string yahooSubDir = "YAHOO";

        /// <summary>
        /// Name of AIM protocol settings file.
        /// </summary>
        private const string aimIniFile = "aim.ini";

        /// <summary>
        /// Name of Facebook protocol settings file.
        /// </summary>
        private const string facebookIniFile = "facebook.ini";

        /// <summary>
        /// Name of Google protocol settings file.
        /// </summary>
        private const string googleIniFile = "google.ini";

        /// <summary>
        /// Name of ICQ protocol settings file.
        /// </summary>
        private const string icqIniFile = "icq.ini";

        /// <summary>
        /// Name of MSN protocol settings file.
        /// </summary>
        private const string msnIniFile = "msn.ini";

        /// <summary>
        /// Name of My Space protocol settings file.
        /// </summary>
        private const string mySpaceIniFile = "myspace.ini";

        /// <summary>
        /// Name of Skype protocol settings file.
        /// </summary>
        private const string skypeIniFile = "skype.ini";

        /// <summary>
        /// Name of Twitter protocol settings file.
        /// </summary>
        private const string twitterIniFile = "twitter.ini";

        /// <summary>
        /// Name of Yahoo protocol settings file.
        /// </summary>
        private const string yahooIniFile = "yahoo.ini";

        /// <summary>
        /// Name of contacts file.
        /// </summary>
        private const string contactFileName = "Buddies.xml";

        /// <summary>
        /// Name of subfolder where history is stored.
        /// </summary>
        private const string historySubDir = "Query";

        /// <summary>
        /// Extension of the file to store message records.
        /// </summary>
        private const string historyFileExtension = "xml";

        /// <summary>
        /// Configuration separator, which is used in Trillian *.ini files.
        /// </summary>
        private const char configSeparator = '=';

        /// <summary>
        /// Key for user name in Trillian *.ini file.
        /// </summary>
        private const string nameKey = "name";

        /// <summary>
        /// Message node in XML history spul.
        /// </summary>
        private const string messageNode = "message";

        /// <summary>
        /// XPath to find user nodes.
        /// </summary>
        private const string buddyXPath = "/buddies/section/group/buddy";

        /// <summary>
        /// Smiley assets folders naming convention.
        /// </summary>
        private const string assetsPostfix = "-assets";

        /// <summary>
        /// History records file mask.
        /// </summary>
        private readonly string historyFileMask;

        /// <summary>
        /// Hexadecimal string recognizer.
        /// </summary>
        private static readonly Regex hexRegex = new Regex("^[0-9a-fA-F]+$");

        /// <summary>
        /// Known profile dir subdir.
        /// </summary>
        private readonly string empiricOne;

        /// <summary>
        /// Known profile parent dir subdir.
        /// </summary>
        private readonly string empiricTwo;

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics;

        /// <summary>
        /// Attribute names of history XML records.
        /// </summary>
        private struct Attribute
        {
            /// <summary>
            /// Message send nanotime attribute name.
            /// </summary>
            public const string Time = "time";

            /// <summary>
            /// Message type attribute name.
            /// </summary>
            public const string Type = "type";

            /// <summary>
            /// Message sender username attribute name.
            /// </summary>
            public const string From = "from";

            /// <summary>
            /// Message text attribute name.
            /// </summary>
            public const string Text = "text";

            /// <summary>
            /// Smiley URL.
            /// </summary>
            public const string Uri = "uri";
        }

        /// <summary>
        /// Message direction type values.
        /// </summary>
        private struct Direction
        {
            /// <summary>
            /// Income message.
            /// </summary>
            public const string Incoming = "incoming_privateMessage";

            /// <summary>
            /// Outcome message.
            /// </summary>
            public const string Outgoing = "outgoing_privateMessage";
        }
    }
}
