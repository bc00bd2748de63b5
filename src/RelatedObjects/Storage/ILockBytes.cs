/*
 * COM ILockBytes, the byte-array layer under structured storage; none of its methods use
 * PreserveSig, so a failing HRESULT surfaces as an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace RelatedObjects.Storage
{
	[ComImport]
	[Guid("0000000a-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILockBytes
	{
		int ReadAt(long ulOffset, out IntPtr pv, int cb);
		int WriteAt(long ulOffset, IntPtr pv, int cb);
		void Flush();
		void SetSize(long cb);
		void LockRegion(long libOffset, long cb, int dwLockType);
		void UnlockRegion(long libOffset, long cb, int dwLockType);
		void Stat(ref System.Runtime.InteropServices.STATSTG pstatstg, int grfStatFlag);
	}
}
