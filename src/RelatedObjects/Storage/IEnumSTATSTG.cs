/*
 * COM IEnumSTATSTG for walking STATSTG entries; PreserveSig makes Next, Skip and Reset return
 * their HRESULT, while a failing Clone throws.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace RelatedObjects.Storage
{
	[ComImport]
	[Guid("0000000D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity]
	public interface IEnumSTATSTG
	{
		[PreserveSig]
		int Next(int celt, out System.Runtime.InteropServices.STATSTG rgVar, out int pceltFetched);
		[PreserveSig]
		int Skip(int celt);
		[PreserveSig]
		int Reset();
		int Clone(out IEnumSTATSTG newEnum);
	}
}
