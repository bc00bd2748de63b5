namespace Fennetor.IMAnalyzer
{
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    /// <summary>
    /// Static resource class.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Support mail.
        /// </summary>
        public const string CompanySupportMail = "support@imtools.example";

        /// <summary>
        /// Company site.
        /// </summary>
        public const string CompanySite = "http://imtools.example";

        /// <summary>
        /// Product product name for about form. To avoid lacaliztion problems.
        /// </summary>
        public static readonly string ProductFullName;

        /// <summary>
        /// Key of company license.
        /// </summary>
        public static readonly string CompanyKey;

        /// <summary>
        /// Key of product license.
        /// </summary>
        public static readonly string ProductKey;

        /// <summary>
        /// Key template of product license.
        /// </summary>
        public static readonly string ProductKeyTemplate;

        /// <summary>
        /// Help file name.
        /// </summary>
        public static readonly string HelpFileName;
    }
}
