using System;
using System.Xml.Serialization;

namespace QQAnalyzer
{
	/// <summary>
	/// Encapsulates information about instant messenger contact.
	/// </summary>
    internal partial class Contact : KeyAbstraction, IComparable<Contact>
    {
		public const string NotInListDisplayName = "Not in list";

        /// <summary>
        /// IM uin.
        /// </summary>
        public readonly string Uin;

		public readonly string FirstName;

		public readonly string LastName;

        private string nickName;

		private MessengerType messengerType;

		#region Properties...

		#region string NickName
		public string NickName
		{
			set { this.nickName = value; }
			get { return this.nickName; }
		}
		#endregion

		#region string IconName
		public override string IconName
		{
			get { return "generateot"; }
		}
		#endregion
		
		#region MessengerType MessengerType
		public override MessengerType MessengerType
		{
			get { return this.messengerType; }
		}
		#endregion

		#region KeyAbstractionType KeyAbstractionType
		public override KeyAbstractionType KeyAbstractionType
		{
			get { return KeyAbstractionType.Contact; }
		}
		#endregion

		#region string DisplayName
		public string DisplayName
		{
			get
			{
				string name = string.IsNullOrEmpty(this.nickName) ? (this.FirstName + " " + this.LastName).Trim() : this.nickName;
				return name.Length > 0 ? name : Contact.NotInListDisplayName;
			}
		}
		#endregion

		#endregion
    }
}
