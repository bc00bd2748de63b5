/*
 * Profile that keeps a read-only reference to another, referred Profile.
 */
namespace QQ_Analyzer
{
	internal sealed class SearchProfile : Profile
	{
		private Profile referredProfile;

		public SearchProfile(Profile referredProfile)
			: base(referredProfile.MessengerType)
		{
			this.referredProfile = referredProfile;
			this.Uin = referredProfile.Uin;
			this.NotFormattedUin = referredProfile.NotFormattedUin;
		}

		public Profile ReferredProfile
		{
			get { return this.referredProfile; }
		}
	}
}
