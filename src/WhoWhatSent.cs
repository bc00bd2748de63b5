/// <summary>
/// Codes for message and file direction; values 1, 2, 4 and 5 are not sequential.
/// </summary>
public enum WhoWhatSent
{
	MessageSent = 1,
	MessageReceived = 2,
	FileSent = 5,
	FileReceived = 4
}
