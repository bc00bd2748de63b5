using System;
using System.Collections.Generic;
using System.Diagnostics;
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

		#region Ctor & Dtor...
		public ExportHistoryTask(IEnumerable<KeyAbstraction> keyAbstractionsToGenerate, ExportHistoryOptions exportHistoryOptions)
		{
			this.keyAbstractionsToGenerate = keyAbstractionsToGenerate;
			this.exportHistoryOptions = exportHistoryOptions;
		}
		#endregion

		#region Properties...

		#region string TaskName
		public override string TaskName
		{
			get { return "Export chat history"; }
		}
		#endregion
		#endregion

		#region Methods...
		/// <summary>
		/// Exports the history in the chosen format, then opens the main file when asked to.
		/// </summary>
		public override void RunTask()
		{
			BaseHistoryExporter exporter = this.CreateExporter();
			exporter.Progress += this.ReportProgress;

			try
			{
				exporter.Export(this.exportHistoryOptions, this.keyAbstractionsToGenerate, this.taskLogger);
				this.ReportProgress(this.TaskName, 100);
			}
			finally
			{
				exporter.Progress -= this.ReportProgress;
			}

			if (this.exportHistoryOptions.OpenFileAfterGeneration && exporter.MainGeneratedFile != null)
			{
				try
				{
					Process.Start(exporter.MainGeneratedFile);
				}
				catch (Exception ex)
				{
					Logger.Instance().Warning(string.Format("Can't open '{0}': {1}", exporter.MainGeneratedFile, ex.Message));
				}
			}
		}

		public override bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck)
		{
			return HistoryManager.Instance.ProfileContacts.ContainsKey(keyAbstractionToCheck.Guid);
		}

		private BaseHistoryExporter CreateExporter()
		{
			switch (this.exportHistoryOptions.TargetFormat)
			{
				case TargetFormat.Text:
					return new TextExporter();
				case TargetFormat.Html:
					return new HtmlExporter();
				case TargetFormat.Csv:
					return new CsvExporter();
				case TargetFormat.Icq5:
					return new Icq5Exporter();
				default:
					return new XmlExporter();
			}
		}
		#endregion
	}
}
