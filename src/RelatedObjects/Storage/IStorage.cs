namespace RelatedObjects.Storage
{
	/// <summary>
	/// Structured storage, as StgOpenStorage hands it out. Declared only: nothing calls its members.
	/// </summary>
	public interface IStorage
	{
	}

	/// <summary>
	/// Compiled help (ITS) storage. Declared only.
	/// </summary>
	public interface ITStorage
	{
	}

	/// <summary>
	/// Class of the ITS storage. Declared only.
	/// </summary>
	public class UCOMITStorage
	{
	}

	/// <summary>
	/// Common base of the storage wrappers. Declared only.
	/// </summary>
	public interface IBaseStorageWrapper
	{
	}
}
