using System.Xml.Serialization;

namespace QQAnalyzer
{
	internal interface IHistoryExporter
	{
		void Export(ExportHistoryOptions exportHistoryOptions, System.Collections.Generic.IEnumerable<KeyAbstraction> keyAbstractionsToGenerate, TaskLogger logger);

		string MainGeneratedFile { get; }
	}
}
