namespace QQAnalyzer
{
	internal sealed partial class ExtractHistoryTask : BaseTask
	{
		#region Privates...
		private ImAnalyzer analyzer = null;

		private Profile profile = null;
		#endregion

		#region Properties...

		#region override string TaskName
		public override string TaskName
		{
			get { return "Extract chat history"; }
		}
		#endregion
		#endregion
	}
}
