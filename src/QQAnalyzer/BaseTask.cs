using System;

namespace QQAnalyzer
{
	internal abstract class BaseTask : IObservableProgress, global::ITask
	{
		#region Events & Handlers...
		public event OnProgress Progress;
		public event OnTaskCompleted TaskCompleted;
		#endregion

		#region Privates...
		private Guid guid;
		private int previousProgress = 0;
		private RecoverableException error = null;
		#endregion

		#region Protected...
		protected TaskLogger taskLogger = null;
		#endregion

		#region Ctor & Dtor...
		protected BaseTask()
		{
			this.guid = Guid.NewGuid();
			this.taskLogger = new TaskLogger(this.TaskName);
		}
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

		/// <summary>
		/// Error the task stopped on, null if it ran through.
		/// </summary>
		public RecoverableException Error
		{
			get { return this.error; }
		}

		/// <summary>
		/// Runs the task with its log as the analyzers' log, then reports it completed.
		/// </summary>
		public void Run()
		{
			Logger.Instance().TaskLogger = this.taskLogger;
			Logger.Instance().Info(string.Format("Task '{0}' started.", this.TaskName));

			try
			{
				this.RunTask();
			}
			catch (Exception ex)
			{
				Logger.Instance().Error(ex.ToString());
				this.error = new RecoverableException(ex.Message, this.LogFile, ex);
			}
			finally
			{
				Logger.Instance().Info(string.Format("Task '{0}' finished.", this.TaskName));
				Logger.Instance().TaskLogger = null;

				if (this.TaskCompleted != null)
				{
					this.TaskCompleted();
				}
			}
		}
		#endregion

		#region Inner logic...
		/// <summary>
		/// Raises Progress when the percents differ from the ones reported before.
		/// </summary>
		protected void ReportProgress(string operationName, int percents)
		{
			if (percents != this.previousProgress)
			{
				this.previousProgress = percents;

				if (this.Progress != null)
				{
					this.Progress(operationName, percents);
				}
			}
		}
		#endregion
	}
}
