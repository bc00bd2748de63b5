/*
 * Contact that keeps a read-only reference to another, referred Contact.
 */
namespace QQ_Analyzer
{
	internal sealed class SearchContact : Contact
	{
		private Contact referredContact;		

		public SearchContact(Contact referredContact)
			: base(referredContact.MessengerType, referredContact.Uin, referredContact.Id,
				referredContact.FirstName, referredContact.LastName, referredContact.NickName)
		{
			this.referredContact = referredContact;
		}

		public Contact ReferredContact
		{
			get { return this.referredContact; }
		}
	}
}
