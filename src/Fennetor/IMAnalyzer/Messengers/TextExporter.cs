/*
 * Plain-text version of the shared history exporter; it only supplies "txt" as the default file
 * extension and leaves the export itself to the base class.
 */
namespace Fennetor.IMAnalyzer.Messengers
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Text histoy format exporter.
    /// </summary>
    internal sealed class TextExporter : BaseHistoryExporter
    {
        /// <summary>
        /// Gets default extension.
        /// </summary>
        protected override string DefaultExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "txt"; }
        }
    }
}
