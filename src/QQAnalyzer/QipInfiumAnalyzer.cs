/*
 * Holds the registry locations, folder names and .qhf file mask used to find QIP Infium profiles
 * and their history files.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="The class name follows messenger naming")]
    internal sealed class QipInfiumAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// The _is1 key and the plain key are both kept, so either install registration can be
        /// tried.
        /// </summary>
        private const string uninstallKeyBranch = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP Infium_is1";

        private const string uninstallKeyBranch2 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP Infium";

        private const string uninstallKeyName = @"UninstallString";

        private const string profilesSubDir = "Profiles";

        private const string historySubDir = "History";

        private const string qipSubDir = "QIP";

        private const string historyFileExtension = "qhf";

        /// <summary>
        /// Readonly with no initializer, so only a constructor can give it a value.
        /// </summary>
        private readonly string historyFileMask;

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly List<string> searchEmpirics;
    }
}
