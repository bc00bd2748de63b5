using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace RelatedObjects.Storage
{
	/// <summary>
	/// Wrapper for interop method that can be easily called without qualifying a static object
	/// </summary>
	public class Ole32
	{
		/// <summary>
		/// .NET compatible wrapper for Structured Storage API method StgOpenStorage that is unmanaged
		/// </summary>
		/// <param name="wcsName">path to an existing file being opened in Unicode format</param>
		/// <param name="pstgPriority">the profile of the same file that is used for transactioned storage objects</param>
		/// <param name="grfMode">access mode flag; for more details see: http://msdn.microsoft.com/en-us/library/aa380273(VS.85).aspx#STGM_FLAGS</param>
		/// <param name="snbExclude">pointer to a block of names of items that is not allowed in the storage element being opened</param>
		/// <param name="reserved">a pointer the usage of which is not yet defined</param>
		/// <param name="storage">the opened storage object obtained</param>
		/// <returns>result of the operation; see more details: http://msdn.microsoft.com/en-us/library/ee534648(VS.85).aspx</returns>
		[DllImport("Ole32.dll")]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static extern int StgOpenStorage(
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string wcsName,
			IStorage pstgPriority,
			int grfMode,
			IntPtr snbExclude,
			int reserved,
			out IStorage storage);
	}
}
