namespace QQAnalyzer
{
	/// <summary>
	/// Writes analyzers' diagnostics into the log of the running task.
	/// </summary>
	internal sealed class Logger
	{
		#region Statics...
		private static readonly Logger instance = new Logger();
		#endregion

		#region Privates...
		private TaskLogger taskLogger = null;
		#endregion

		#region Publics...
		public static Logger Instance()
		{
			return Logger.instance;
		}

		/// <summary>
		/// Log of the running task; with none, diagnostics are dropped.
		/// </summary>
		public TaskLogger TaskLogger
		{
			get { return this.taskLogger; }
			set { this.taskLogger = value; }
		}

		public void Info(string text)
		{
			this.Write("Info", text);
		}

		public void Trace(string text)
		{
			this.Write("Trace", text);
		}

		public void Warning(string text)
		{
			this.Write("Warning", text);
		}

		public void Error(string text)
		{
			this.Write("Error", text);
		}
		#endregion

		#region Inner logic...
		private void Write(string level, string text)
		{
			TaskLogger logger = this.taskLogger;

			if (logger != null)
			{
				logger.Write(level, text);
			}
		}
		#endregion
	}
}
