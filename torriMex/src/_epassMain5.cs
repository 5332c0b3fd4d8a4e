/*
 * Declares the dual COM interface of a USB-key component: it sets up the drive layer, reads and
 * writes key data, changes the key PIN, pushes and imports user licences, and reports the key
 * serial. Every parameter is a by-reference BSTR, int, bool or DateTime, so any value the
 * component rewrites lands in the caller's variable. Most methods return bool, and one returns a
 * VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace torriMex {
	[ComImport]
	[ComConversionLoss]
	[Guid("19EC9F6B-0CB2-4071-8A1C-3C2D64B86B2F")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _epassMain5 {
		/// <summary>
		/// Because sNewPIN is passed by reference, the component may reassign the caller's
		/// variable, so keep a separate copy if the entered PIN must survive the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020002)]
		bool EditUserKeyPIN([MarshalAs(UnmanagedType.BStr)][In][Out] ref string sNewPIN);

		/// <summary>
		/// Only the system name is required. The password, company name and serial default to empty
		/// strings, and USB hard-disk use defaults to true. The date defaults to a fixed
		/// DateTimeConstant value rather than the current time.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020004)]
		bool InitUDrv([MarshalAs(UnmanagedType.BStr)][In][Out] ref string str_SystemName, [MarshalAs(UnmanagedType.BStr)][In][Out][DefaultParameterValue("")][Optional] ref string str_InputPass, [In][Out][DateTimeConstant(633347424000000000L)][Optional] ref DateTime Dte_InputCurDate, [In][Out][DefaultParameterValue(true)][Optional] ref bool Bln_AllowUseUsbHD, [MarshalAs(UnmanagedType.BStr)][In][Out][DefaultParameterValue("")][Optional] ref string Str_RegCompanyName, [MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("")][Optional][In][Out] ref string Str_RegSN);

		/// <summary>
		/// Takes no arguments; the result comes back as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020005)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Get_StrUserUkeySn();

		/// <summary>
		/// All three arguments are optional: the log-list flag has no declared default, the drive
		/// letter defaults to empty and the user-select flag defaults to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020006)]
		bool ReadKey([In][Out][Optional] ref bool Bln_GetLogListInfo, [In][Out][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] ref string Str_SelectCurUseDiskWord, [Optional][In][Out][DefaultParameterValue(false)] ref bool bln_UserSelectAvailableDiskWord);

		/// <summary>
		/// Takes no arguments, so the outcome is reported only through the bool result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020007)]
		bool ClearePassFile();

		/// <summary>
		/// All seventeen arguments are optional. The encrypt level defaults to 1, and the timer,
		/// days, log amount and PIN retries default to 0. The show-window flag defaults to true,
		/// the trigger and PIN-edit flags to false, and the text and list strings to empty; the
		/// label text and partition letter have no declared default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60020008)]
		bool WriteKey([Optional][In][Out][MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("")] ref string Str_EncryptText, [MarshalAs(UnmanagedType.BStr)][In][Out][Optional] ref string Str_UserLabelText, [In][Out][Optional][DefaultParameterValue(true)] ref bool bln_ShowMakeWindows, [MarshalAs(UnmanagedType.BStr)][In][Out][Optional] ref string Str_SelectuDiskPartitionWord, [In][Out][Optional][DefaultParameterValue(1)] ref int Lng_EncryptLevel, [In][Out][Optional][DefaultParameterValue(0)] ref int Lng_AllowUserTimer, [DefaultParameterValue(0)][Optional][In][Out] ref int Lng_AllowUserDays, [Optional][In][Out][DefaultParameterValue(false)] ref bool Bln_AllowAnyTrigger, [Optional][In][Out][DefaultParameterValue(0)] ref int Lng_AllowLogAmount, [DefaultParameterValue("")][Optional][MarshalAs(UnmanagedType.BStr)][In][Out] ref string Str_PINCode, [Optional][In][Out][DefaultParameterValue(0)] ref int Lng_PINTryInputTimes, [Optional][In][Out][DefaultParameterValue(false)] ref bool Bln_UserEditPIN, [DefaultParameterValue("")][In][Optional][Out][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_ComputerName_StringList, [Optional][DefaultParameterValue("")][In][Out][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_EthernetMac_StringList, [MarshalAs(UnmanagedType.BStr)][In][Out][Optional][DefaultParameterValue("")] ref string Str_uKeyBin_EthernetIP_StringList, [DefaultParameterValue("")][In][Out][MarshalAs(UnmanagedType.BStr)][Optional] ref string Str_uKeyBin_DiskPhysicsSN_StringList, [Optional][MarshalAs(UnmanagedType.BStr)][In][Out][DefaultParameterValue("")] ref string Str_uKeyBin_DiskCVolumeName_StringList);

		/// <summary>
		/// The key serial and encrypt text are required here. The call adds a create-file flag that
		/// defaults to true and a save path that defaults to empty, and it repeats WriteKey's
		/// level, timer, PIN and machine-list arguments with the same defaults, without its window
		/// and partition arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x6002000C)]
		bool PushUserLicence([MarshalAs(UnmanagedType.BStr)][In][Out] ref string sUserUkeySN, [MarshalAs(UnmanagedType.BStr)][In][Out] ref string Str_EncryptText, [Optional][DefaultParameterValue(true)][In][Out] ref bool Bln_CreateLicenceFile, [MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")][In][Out] ref string Str_SaveLicenceFilePath, [Optional][MarshalAs(UnmanagedType.BStr)][In][Out] ref string Str_UserLabelText, [In][Out][DefaultParameterValue(1)][Optional] ref int Lng_EncryptLevel, [Optional][DefaultParameterValue(0)][In][Out] ref int Lng_AllowUserTimer, [DefaultParameterValue(0)][In][Out][Optional] ref int Lng_AllowUserDays, [Optional][In][Out][DefaultParameterValue(false)] ref bool Bln_AllowAnyTrigger, [In][Out][Optional][DefaultParameterValue(0)] ref int Lng_AllowLogAmount, [MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")][In][Out] ref string Str_PINCode, [Optional][DefaultParameterValue(0)][In][Out] ref int Lng_PINTryInputTimes, [In][Out][Optional][DefaultParameterValue(false)] ref bool Bln_UserEditPIN, [DefaultParameterValue("")][In][Optional][Out][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_ComputerName_StringList, [Optional][In][Out][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_EthernetMac_StringList, [Optional][In][Out][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_EthernetIP_StringList, [DefaultParameterValue("")][Optional][In][Out][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_DiskPhysicsSN_StringList, [Optional][In][Out][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] ref string Str_uKeyBin_DiskCVolumeName_StringList);

		/// <summary>
		/// BlnImportText defaults to false, and strUserLicence is optional with no declared
		/// default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x6002000D)]
		bool ImportUserLicence([In][Out][DefaultParameterValue(false)][Optional] ref bool BlnImportText, [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string strUserLicence);

		/// <summary>
		/// The result is marshalled as a VARIANT and arrives as object, so callers need to check
		/// its runtime type before using it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x6002000E)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Set_StrPINcode_fun([MarshalAs(UnmanagedType.BStr)][In][Out] ref string strPINcode);
	}
}
