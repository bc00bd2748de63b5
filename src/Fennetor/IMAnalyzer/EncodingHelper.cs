namespace Fennetor.IMAnalyzer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Helper container for encodings.
    /// </summary>
    internal static class EncodingHelper
    {
        /// <summary>
        /// Supported encodings used in stringcoll form.
        /// </summary>
        public static EncodingHelper.EncodingPair[] SupportedEncodings;

        /// <summary>
        /// Default text encoding.
        /// </summary>
        public static Encoding DefaultEncoding;

        /// <summary>
        /// Code page and its display name.
        /// </summary>
        public struct EncodingPair
        {
            /// <summary>
            /// Code page.
            /// </summary>
            public int Codepage;

            /// <summary>
            /// Display name of encoding.
            /// </summary>
            public string Name;
        }
    }
}
