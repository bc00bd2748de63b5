using System;
using RelatedObjects.Storage;

namespace RelatedObjects.Storage
{
	public enum StgErrors: uint
	{
		S_OK							= 0x00000000,
		STG_E_FILENOTFOUND				= 0x80030002,
		STG_E_INVALIDNAME				= 0x800300FC,
	};
	/// <summary>
	/// Compacting method for compact storage method
	/// </summary>
	public enum ECompactionLev
	{
		/// <summary>
		///		default, size optomization for sparse files
		/// </summary>
		COMPACT_DATA,
		/// <summary>
		///		perf. optimization for fragmented files
		/// </summary>
		COMPACT_DATA_AND_PATH
	};
	/// <summary>
	/// STGTY enum used in IStorage interface methods
	/// </summary>
	public enum StgType
	{
		STGTY_LOCKBYTES = 3,
		STGTY_PROPERTY  = 4,
		STGTY_STORAGE   = 1,
		STGTY_STREAM    = 2
	};
	public struct ITS_Control_Data
	{
		private Int32 cdwControlData;
		private Int32 adwControlData;
	}
}
