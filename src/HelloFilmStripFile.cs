/*
 * Holds declarations only, with no code here that uses them: a film strip file's bytes, a regular
 * expression field, the text markers "<image" and "/>" that bound an image entry, and HelloImage,
 * whose read-only fields hold ids, a file name and image bytes.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using IM_Analyzer.Analyzers;

using QQAnalyzer;

internal sealed class HelloFilmStripFile
{
    #region Constants
    private const string startMarker = "<image";
    private const string endMarker = "/>";
    #endregion

    #region Fields

    private readonly Regex descriptionRegex;
    private byte[] contents;
    #endregion

    #region Properties

    #endregion

    #region Subclasses + Subclass Instances
    public sealed class HelloImage
    {
        #region Fields

        public readonly string Iid;
        public readonly string Uid;
        public readonly string Uid2;
        public readonly string FileName;
        public readonly byte[] ImageBytes;
        #endregion
    }
    #endregion
}
