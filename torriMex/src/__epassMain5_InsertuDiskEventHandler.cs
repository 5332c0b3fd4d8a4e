/*
 * Delegate type for the insertion callback, with the interface method's marshalled signature.
 */
using System.Runtime.InteropServices;

namespace torriMex {
	[ComVisible(false)]
	public delegate void __epassMain5_InsertuDiskEventHandler([MarshalAs(UnmanagedType.BStr)][In] string sDrv, [In][Out] ref bool isUseingDevice);
}
