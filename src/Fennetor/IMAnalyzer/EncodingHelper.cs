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
        /// Initializes static members of the EncodingHelper class: the encodings the runtime knows,
        /// and the default one, the code page of the DefaultEncoding setting or the system's.
        /// </summary>
        static EncodingHelper()
        {
            EncodingInfo[] encodings = Encoding.GetEncodings();
            SupportedEncodings = new EncodingPair[encodings.Length];

            for (int i = 0; i < encodings.Length; i++)
            {
                SupportedEncodings[i].Codepage = encodings[i].CodePage;
                SupportedEncodings[i].Name = encodings[i].GetEncoding().EncodingName;
            }

            string codepage = AppSettingsHelper.GetValue(AppSettingsHelper.DefaultEncodingAppKey);
            DefaultEncoding = codepage == null ? Encoding.Default : Encoding.GetEncoding(int.Parse(codepage));
        }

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
