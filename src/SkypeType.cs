internal enum SkypeType
{
	Old,
	/// <summary>
	/// main.db
	/// </summary>
	New
}
