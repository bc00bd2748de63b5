using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;

using QQAnalyzer;

using IM_Analyzer.Analyzers;

internal sealed class Icq2003bAnalyzer : BaseAnalyzer
{
    #region Constants

    private const string mirabilisRegistryKeyName = @"Software\Mirabilis\ICQ";
    private const string historyKeyName = "ICQPath";
    private const string historySubdirName = "2003b";
    private const string contactsFilePrefix = "Users";
    private const string historyFilePrefix = "Messages";
    private const string fileExtension = "fpt";
    #endregion

    #region Imports

    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static extern int ExtractIcq2003(string historyFilePath, string contactsFilePath);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool HistoryEndReached(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern int GetProgress(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern void FlushHistoryEndFlag(int extractorInstanceId);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool GetNextMessage(int helperInstanceId, out uint uin, out bool bSent, out int time, out string text, out bool bDeleted, out int messageType);
    [DllImport("Unmanaged.dll")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static extern bool GetNextContact(int helperInstanceId, out uint uin, out string firstName, out string lastName, out string nickName);
    #endregion

    #region Fields

    private readonly string empiricOne;
    private readonly string empiricTwo;
    private readonly string empiricThree;

    private readonly List<string> searchEmpirics;
    #endregion
}
