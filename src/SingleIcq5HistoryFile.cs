using System.Xml.Serialization;

public class SingleIcq5Event
{
	/// <summary>
	/// Type of message(MSG, ...)
	/// </summary>
	public string type;
	/// <summary>
	/// if message was incoming - yes else no
	/// </summary>
	public string incoming;
	/// <summary>
	/// AbsoluteTime of message
	/// </summary>
	public int time;
	/// <summary>
	/// Messagetext with html tags
	/// </summary>
	public string text;
}
/// <summary>
/// Represents History of one dialog from ICQ5 History file
/// </summary>
[XmlRoot("root")]
public class SingleIcq5HistoryFile
{
	/// <summary>
	/// Version of HistoryFile, ignore it
	/// </summary>
	public string version;
	[XmlElement("event")]
	public SingleIcq5Event[] events;
}
