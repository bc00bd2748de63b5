using System;

namespace QQAnalyzer
{
	internal abstract class BaseTask : IObservableProgress, ITask
	{
		#region Events & Handlers...
		public event OnProgress Progress;
		public event OnTaskCompleted TaskCompleted;
		#endregion

		#region Privates...
		private Guid guid;
		private int previousProgress = 0;
		#endregion

		#region Protected...
		protected TaskLogger taskLogger = null;
		#endregion

		#region Publics...
		public abstract void RunTask();

		public abstract string TaskName
		{
			get;
		}

		public abstract bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck);

		public Guid Guid
		{
			get { return this.guid; }
		}

		public string LogFile
		{
			get { return this.taskLogger.LogFile; }
		}
		#endregion
	}
}
