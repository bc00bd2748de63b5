/// <summary>
/// Rotate list sorting mode.
/// </summary>
internal enum SortMode
{
	None,
	ByUin,
	ByNick,
	ByLastName
}
