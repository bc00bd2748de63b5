/*
 * Wraps an ITStorage COM object through two interface references.
 */
using System.Runtime.CompilerServices;

namespace RelatedObjects.Storage
{
	public class ITStorageWrapper: IBaseStorageWrapper
	{
		private UCOMITStorage comITStorage = null;
		private ITStorage comITStorageInterfaced = null;
	};
}
