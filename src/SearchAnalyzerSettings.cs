using System.Collections.Generic;

public sealed class SearchImsOptions
{
	public SearchImsOptionsType SearchImsOptionsType;
	/// <summary>
	/// Path to folder to search only in it, if SearchImsOptionsType == SearchImsOptionsType.SelectedFolder
	/// </summary>
	public string SelectedFolder;
	/// <summary>
	/// ims to search
	/// </summary>
	public List<MessengerType> ImTypesToSearch;
	/// <summary>
	/// search on Hard Drives
	/// </summary>
	public bool SearchHardDrives;
	/// <summary>
	/// search on Removable Drives
	/// </summary>
	public bool SearchRemovableDrives;
	/// <summary>
	/// search on Network Drives
	/// </summary>
	public bool SearchNetworkDrives;
	/// <summary>
	/// search on CD-Rom Drives
	/// </summary>
	public bool SearchCdRomDrives;
}

public enum SearchImsOptionsType
{
	AllLogicalDrives,
	SelectedFolder
}
