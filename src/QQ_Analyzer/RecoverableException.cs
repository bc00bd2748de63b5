/*
 * Serializable exception that carries a log file path, readable through LogFile.
 */
using System;
using System.Runtime.Serialization;

namespace QQ_Analyzer
{
	[Serializable()]
	internal class RecoverableException : Exception,ISerializable
	{
		private string logFile;

		public RecoverableException(string message, string logFile, Exception innerException)
			: base(message, innerException)
		{
			this.logFile = logFile;
		}

		protected RecoverableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.logFile = info.GetString("logFile");
		}

		public string LogFile
		{
			get { return logFile; }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("logFile", this.logFile);
		}
	}
}
