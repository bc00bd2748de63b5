namespace QQAnalyzer
{
	internal sealed partial class ExtractHistoryTask : BaseTask
	{
		#region Privates...
		private global::ImAnalyzer analyzer = null;

		private Profile profile = null;
		#endregion

		#region Ctor & Dtor...
		public ExtractHistoryTask(global::ImAnalyzer analyzer, Profile profile)
		{
			this.analyzer = analyzer;
			this.profile = profile;
		}
		#endregion

		#region Properties...

		#region override string TaskName
		public override string TaskName
		{
			get { return "Extract chat history"; }
		}
		#endregion

		#region Profile Profile
		public Profile Profile
		{
			get { return this.profile; }
		}
		#endregion
		#endregion

		#region Methods...
		/// <summary>
		/// Extracts the profile's history and hands it to HistoryManager.
		/// </summary>
		public override void RunTask()
		{
			this.analyzer.Progress += this.ReportProgress;

			try
			{
				HistoryManager.Instance.AddHistory(this.profile, this.analyzer.GetHistory(this.profile));
				this.ReportProgress(this.TaskName, 100);
			}
			finally
			{
				this.analyzer.Progress -= this.ReportProgress;
			}
		}

		public override bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck)
		{
			return (keyAbstractionToCheck.KeyAbstractionType == KeyAbstractionType.Profile) && !(keyAbstractionToCheck is SearchProfile);
		}
		#endregion
	}
}
