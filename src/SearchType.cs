/// <summary>
/// Type of Search
/// </summary>
public enum SearchType
{
	/// <summary>
	/// search for given word 
	/// </summary>
	Word,
	/// <summary>
	/// search for a file with given name
	/// </summary>
	File,
	/// <summary>
	/// search for given regexp
	/// </summary>
	Regexp
};
