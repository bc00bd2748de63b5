using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Microsoft.Win32;

using QQAnalyzer;

internal sealed class Icq6Analyzer : BaseAnalyzer
{
    #region Constants

    private const string icqSubDirectory = "ICQ";

    private const string messagesDatabaseName = "Messages.mdb";
    private const string messagesDatabaseExtension = "mdb";

    private const string textIndicator = "RawText";
    #endregion

    #region Fields
    private static RegexOptions regexOptions;
    private static Regex htmlRegex;
    private string imageRegexExp;
    private Regex sendFileRegex;
    private Regex receiveFileRegex;

    private readonly string empiricTwo;

    private readonly List<string> searchEmpirics;
    #endregion
}
