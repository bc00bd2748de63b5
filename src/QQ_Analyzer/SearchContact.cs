/*
 * Contact that keeps a read-only reference to another, referred Contact.
 */
namespace QQ_Analyzer
{
	internal sealed class SearchContact : Contact
	{
		private Contact referredContact;		

		public Contact ReferredContact
		{
			get { return this.referredContact; }
		}
	}
}
