/// <summary>
/// Names nine instant messaging services, AIM through Yahoo, as enum values.
/// </summary>
internal enum ImServiceType
{
	AIM,
	FACEBOOK,
	GOOGLE,
	ICQ,
	MSN,		
	MYSPACE,
	SKYPE,
	TWITTER,		
	YAHOO
}
