/*
 * Locates QIP installs through either of two uninstall registry keys and reads their text history
 * files and .cl contact lists with regular expressions. Header lines give the date and the dialog
 * partner, and two separator strings tell message directions apart. The ReadingState values track
 * which kind of line a history parser expects next.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="The class name follows messenger naming")]
    internal sealed class QipAnalyzer : BaseAnalyzer
    {
        private const string uninstallKeyBranch = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP2005";

        private const string uninstallKeyBranch2 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP";

        /// <summary>
        /// The two separators differ only in the arrow before the final dash, so a line must be
        /// compared in full to learn its direction.
        /// </summary>
        private const string outputMessageSeparator = @"-------------------------------------->-";

        private const string inputMessageSeparator = @"--------------------------------------<-";

        private const string uninstallKeyName = @"UninstallString";

        private const string profilesSubDir = "Users";

        private const string historySubDir = "History";

        private const string historyFileExtension = "txt";

        private const string contactsExtension = "cl";

        private readonly string historyFileMask;

        private readonly Regex nameTimeRegex = new Regex(@"^(?<nickName>.+)\s</b>\s\[(?<time>.+)\]$");

        private readonly Regex timeRegex = new Regex(@"^.+\[(?<time>.+)\]$");

        private readonly Regex dateRegex = new Regex(@"====================   (?<date>.+)\s\sDialog with\s(?<dialogPartner>.+)\s==================$");

        /// <summary>
        /// A contact line matches only when every attribute appears in this order, with last as
        /// NN.NN.NNNN and last_time as NN:NN. The nickName, name and nick groups may be empty.
        /// </summary>
        private readonly Regex contactRegex = new Regex(@"""(?<nickName>.*)""\s(?<uin>[0-9]+)\s+name=""(?<name>.*)""\snick=""(?<nick>.*)""\sicon=""(?<icon>[0-9]+)""\s+last=""(?<date>[0-9]{2}\.[0-9]{2}\.[0-9]{4})""\s+last_time=""(?<time>[0-9]{2}:[0-9]{2})""");

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly List<string> searchEmpirics;

        private enum ReadingState
        {
            None = 0,
            ReadingMessage = 1,
            ReadingIo = 2,
            ReadingNameTime = 3
        }
    }
}
