/*
 * Declares the dispatch-only callback interface that a COM component calls when a removable drive
 * is removed or inserted; each call passes the drive as a BSTR and a flag that a handler may
 * rewrite.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace torriMex {
	[ComImport]
	[Guid("3419A50F-BA3F-407E-866F-F8A564A77CCD")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface __epassMain5 {
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		void RemoveuDisk([MarshalAs(UnmanagedType.BStr)][In] string sDrv, [In][Out] ref bool isUseingDevice);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		void InsertuDisk([MarshalAs(UnmanagedType.BStr)][In] string sDrv, [In][Out] ref bool isUseingDevice);
	}
}
