/*
 * Contract for history exporters. A caller runs GenerateHistory with the export options and can
 * then read MainGeneratedFile for the main output. Progress and completion arrive through the
 * events inherited from IObservableProgress.
 */
namespace Fennetor.IMAnalyzer
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// History exporter interface.
    /// </summary>
    internal interface IHistoryExporter : IObservableProgress
    {
        /// <summary>
        /// Gets main history file name.
        /// </summary>
        string MainGeneratedFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Generates history according to predefined settings.
        /// </summary>
        /// <param name="exportHistoryOptions">Predefined history export options.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void GenerateHistory(ExportHistoryOptions exportHistoryOptions);
    }
}
