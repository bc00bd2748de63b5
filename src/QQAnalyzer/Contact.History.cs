using System;
using System.Collections.Generic;

namespace QQAnalyzer
{
	internal partial class Contact
	{
		/// <summary>
		/// Key of the contact in its history.
		/// </summary>
		public readonly string Id;

		public readonly List<Message> Messages = new List<Message>();

		#region Ctor & Dtor...
		public Contact(MessengerType messengerType, string uin, string nickName, string firstName, string id)
			: this(messengerType, uin, id, firstName, string.Empty, nickName)
		{
		}

		public Contact(MessengerType messengerType, string uin, string id, string firstName, string lastName, string nickName)
		{
			this.messengerType = messengerType;
			this.Uin = uin;
			this.Id = id;
			this.FirstName = firstName;
			this.LastName = lastName;
			this.nickName = nickName;
		}
		#endregion

		#region IComparable<Contact> Members...
		public int CompareTo(Contact other)
		{
			return string.Compare(this.Uin, other.Uin, StringComparison.OrdinalIgnoreCase);
		}
		#endregion
	}
}
