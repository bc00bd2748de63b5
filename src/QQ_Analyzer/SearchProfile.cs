/*
 * Profile that keeps a read-only reference to another, referred Profile.
 */
namespace QQ_Analyzer
{
	internal sealed class SearchProfile : Profile
	{
		private Profile referredProfile;

		public Profile ReferredProfile
		{
			get { return this.referredProfile; }
		}
	}
}
