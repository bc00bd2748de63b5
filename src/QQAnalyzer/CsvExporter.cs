using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	internal sealed partial class CsvExporter : BaseHistoryExporter
	{
		#region Constants...
		private const string contactUin = "UIN or SN";
		private const string date = "Date";
		private const string direction = "Direction";
		private const string message = "Message";

		private const string directionIn = "in";
		private const string directionOut = "out";
		#endregion

		#region Interfaces implementations...

		#region BaseHistoryExporter Members...

		#region string DefaultExtension
		protected override string DefaultExtension
		{
			get { return "csv"; }
		}
		#endregion
		#endregion
		#endregion
	}
}
