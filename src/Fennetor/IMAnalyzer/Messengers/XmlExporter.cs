/*
 * XML version of the shared history exporter; it supplies only "xml" as the default file extension
 * and relies on the base class for the export.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// XML histoy format exporter.
    /// </summary>
    internal sealed class XmlExporter : BaseHistoryExporter
    {
        /// <summary>
        /// Gets default extension.
        /// </summary>
        protected override string DefaultExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "xml"; }
        }
    }
}
