/*
 * Holds the MsgEx.db history file name and the search hint fields used to find QQ data.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="The class name follows messenger naming")]
    internal sealed class QQAnalyzer : BaseAnalyzer
    {
        private const string historyFileName = "MsgEx.db";

        private readonly string empiricOne;

        private readonly string empiricTwo;

        /// <summary>
        /// The list reference is fixed after construction, but its contents can still change.
        /// </summary>
        private readonly List<string> searchEmpirics;
    }
}
