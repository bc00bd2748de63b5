using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using QQAnalyzer;
using Microsoft.Win32;

namespace QQAnalyzer
{
	internal sealed partial class ExportHistoryTask : BaseTask
	{
		#region Privates...
		private IEnumerable<KeyAbstraction> keyAbstractionsToGenerate = null;
		private ExportHistoryOptions exportHistoryOptions = null;
		#endregion

		#region Properties...

		#region string TaskName
		public override string TaskName
		{
			get { return "Export chat history"; }
		}
		#endregion
		#endregion
	}
}
