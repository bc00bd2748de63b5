/*
 * Reads Pidgin logs under the .purple\logs folder in both HTML and plain-text form. Regular
 * expressions split header lines into buddy, date and time, and message lines into time, buddy and
 * text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage", Justification = "It's ok we've read the documentation carefully")]
    internal sealed class PidginAnalyzer : BaseAnalyzer
    {
        private const string pidginProfilePathName = @".purple\logs";

        private const string pidginFolderName = ".purple";

        private const string messageLineHtml = @"<font color=""(?<fontColor>.+)""><font size=""2"">\((?<time>.+)\)</font> <b>(?<buddyName>.+):</b></font>(?<messageText>.+)<br/>";

        private const string messageLineTxt = @"\((?<time>.+)\) (?<buddyName>.+): (?<messageText>.+)";

        /// <summary>
        /// The HTML header is the text header wrapped in a title element, so both forms yield the
        /// same groups: buddyName, date, time and otherData.
        /// </summary>
        private const string dateLineHtml = @"<title>Conversation with (?<buddyName>.+) at (?<date>.+) (?<time>.+) on (?<otherData>.+)</title>";

        private const string dateLineTxt = @"Conversation with (?<buddyName>.+) at (?<date>.+) (?<time>.+) on (?<otherData>.+)";

        private Dictionary<string, string> contactIdAliaseDictionary;
    }
}
