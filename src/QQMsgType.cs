/// <summary>
/// Six QQ message kinds, from one-to-one chats to temporary sessions.
/// </summary>
public enum QQMsgType
{
	BIM,
	C2C,
	Group,
	Sys,
	Mobile,
	TempSession
}
