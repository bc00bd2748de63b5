public enum TargetFormat
{
	/// <summary>
	/// Plain Txt.
	/// </summary>
	Text,
	/// <summary>
	///Html.
	/// </summary>
	Html,
	/// <summary>
	/// Xml.
	/// </summary>
	Xml,
	/// <summary>
	/// Comma Separated Values.
	/// </summary>
	Csv,
	/// <summary>
	/// Xml with the same structure as ICQ5 History files.
	/// </summary>
	Icq5
}
