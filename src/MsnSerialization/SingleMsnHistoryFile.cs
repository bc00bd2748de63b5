/*
 * XmlSerializer mapping of an MSN log: a Log root of Message elements, each with a DateTime
 * attribute, From and To users and Text.
 */
using System;
using System.Xml.Serialization;

namespace MsnSerialization
{

	[XmlRoot("Log")]
	public class SingleMsnHistoryFile
	{
		/// <summary>
		/// Message elements sit directly under Log, with no wrapping element.
		/// </summary>
		[XmlElement("Message")]
		public SingleMsnMessage[] Messages;
	}
	public class SingleMsnMessage
	{
		[XmlAttribute]
		public DateTime DateTime;
		public From From;
		public To To;
		public string Text;
	}
	public class From
	{
		public User User;
	}
	public class To
	{
		public User User;
	}

	public class User
	{
		[XmlAttribute]
		public string FriendlyName;
	}
}
