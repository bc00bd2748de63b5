/*
 * Locates old ICQ history through a registry key and a search for .dat files, then reads it
 * through a native library. The constants and search fields decide which files count as
 * candidates. The native imports work through an integer handle: each Extract call returns an int,
 * and every other import takes an int instance id to step through messages and contacts, check the
 * end-of-history flag, and poll progress.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace QQAnalyzer
{
    [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage", Justification = "It's ok we've read the documentation carefully")]
    internal sealed class OldIcqAnalyzer : BaseAnalyzer
    {
        private const string mirabilisRegistryKeyName = @"Software\Mirabilis\ICQ\DefaultPrefs";

        private const string extensionToFind = "dat";

        private const int minDatFileSize = 2001;

        private const string exceptionString = "tmp";

        private readonly string searchMask;

        private readonly string empiricOne;

        private readonly string empiricTwo;

        private readonly string empiricThree;

        private readonly List<string> searchEmpirics;

        #region

        [DllImport("Unmanaged.dll")]
        public static extern int ExtractOldIcqUsingIndex(string datFileName);

        [DllImport("Unmanaged.dll")]
        public static extern int ExtractOldIcqUsingDat(string datFileName);

        [DllImport("Unmanaged.dll")]
        public static extern bool GetNextMessage(int helperInstanceId,
            out uint uin, out bool bSent, out int time, out string text, out bool bDeleted, out int messageType);

        [DllImport("Unmanaged.dll")]
        public static extern bool GetNextContact(int helperInstanceId, out uint uin,
            out string firstName, out string lastName, out string nickName);

        [DllImport("Unmanaged.dll")]
        public static extern bool HistoryEndReached(int extractorInstanceId);

        [DllImport("Unmanaged.dll")]
        public static extern void FlushHistoryEndFlag(int extractorInstanceId);

        [DllImport("Unmanaged.dll")]
        public static extern int GetProgress(int extractorInstanceId);

        #endregion
    }
}
