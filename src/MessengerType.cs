/*
 * Numbers each supported messenger client from 1 to 26, several ICQ, Skype and QQ versions among
 * them.
 */
using System.Xml.Serialization;

public enum MessengerType
{
	/// <summary>
	/// Explicit values keep each member's number fixed if members are reordered.
	/// </summary>
	IcqOld			= 1, 
	Icq2003b		= 2,
	Icq4_5			= 3, 
	Icq6			= 4, 
	Yahoo			= 5, 
	AndRq			= 6, 
	Miranda			= 7,
	Qip				= 8,		
	Sim				= 9, 
	Skype			= 10,
	Aim				= 11, 
	Msn				= 12,		
	MySpace			= 13,
	Hello			= 14,
	Trillian        = 15,
	QQ              = 16,
	QipInfium       = 17,
	Digsby          = 18,
	Virtus          = 19,
	MailAgent       = 20,
	IcqLite         = 21,		
	Skype4			= 22,
	Pidgin          = 23,
    SkypeChatSyncAnalyzer = 24,
    QQ2009 = 25,
    IM = 26
}
