/*
 * Declares a dual COM interface that returns machine details as BSTR strings: adapter MAC and IP
 * address, disk volume code and name, physical disk details, and the computer name. Every
 * parameter is passed by reference, so the component may write back into the caller's variable.
 * The optional parameters carry defaults that a caller can leave out.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace torriMex {
	[ComImport]
	[Guid("3ADE43F5-60F5-4929-BC9C-64DB3E8AAA88")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _cls_GetComputerInfo {
		/// <summary>
		/// When the caller omits the adapter index, it defaults to 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020000)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetEthernetInfo_MacAddress([In][Out][Optional][DefaultParameterValue(1)] ref int iLanaDrvIndex);

		/// <summary>
		/// The drive name defaults to "C"; the volume-name method below takes the same parameter
		/// with the same default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020001)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHardInfo_DiskVolumeCode([In][Out][MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("C")][Optional] ref string strDrvName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020002)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHardInfo_DiskVolumeName([In][Out][MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("C")][Optional] ref string strDrvName);

		/// <summary>
		/// The drive index defaults to 1 and the info type to 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020003)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHardInfo_DiskPhysicsInfo([In][Out][DefaultParameterValue(1)][Optional] ref int iDrvIndex, [In][Out][DefaultParameterValue(0)][Optional] ref int iInfoType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020004)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCurComputerName();

		/// <summary>
		/// The index defaults to 1 and the active-adapter flag to true.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020005)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetEthernetInfo_LocalIPAddress([In][Out][DefaultParameterValue(1)][Optional] ref int iDrvIndex, [In][Out][DefaultParameterValue(true)][Optional] ref bool bActiveLanIP);
	}
}
