using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.Win32;

using QQAnalyzer;

using IM_Analyzer.Analyzers;

internal sealed class Icq4_5Analyzer : BaseAnalyzer
{
    #region Constants

    private const string historySubDirectory = @"ICQLite\HistoryDB";
    private const string folderRegistryKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ICQLite.exe";
    private const string pathKeyName = "Path";

    private const string unreadMsgFolder = "UnreadMsg";

    private const string contactsFileExtension = "fb";
    private const string historyFileExtension = "xml";

    #endregion

    #region Fields

    private readonly string icq5HistoryFileSearchMask;
    private int historyFilesCount;
    private int currentHistoryFile;

    private readonly string empiricOne;
    private readonly string empiricTwo;
    private readonly string empiricFour;
    private readonly string empiricThree;

    private readonly List<string> searchEmpirics;
    #endregion
}
