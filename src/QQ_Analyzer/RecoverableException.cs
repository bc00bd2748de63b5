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

		public string LogFile
		{
			get { return logFile; }
		}
	}
}
