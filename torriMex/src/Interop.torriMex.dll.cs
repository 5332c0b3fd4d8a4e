/*
 * Exposes two COM classes to .NET so managed code can create them with new and call into a native
 * component. The first returns machine identity strings for network adapters, disk volumes and the
 * computer name. The second takes setup values, reads and writes key data, and pushes or imports
 * user licences. Every member is an extern stub: the runtime sends each call through COM to the
 * class named by its Guid. Strings travel as BSTRs and ref arguments are copied back after the
 * call. The second class also raises insert and remove events through a COM event source.
 */
namespace torriMex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibTypeFlags.FCanCreate lets managed code construct this class, which creates the COM
    /// object registered under this Guid. ClassInterfaceType.None means no class interface is
    /// generated, so calls go through the implemented interfaces.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("9cd08bff-aeed-4310-8d85-c5e1a527fa2d")]
    [ClassInterface(ClassInterfaceType.None), ComImport]
    public class cls_GetComputerInfoClass : _cls_GetComputerInfo, cls_GetComputerInfo
    {
        /// <summary>
        /// Each DispId must match the type library, because late-bound dispatch finds members by
        /// these numbers and a wrong value would reach a different method. The ref index is In and
        /// Out, so the native side may overwrite the caller's variable. When the argument is left
        /// out, 1 is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetEthernetInfo_MacAddress([Optional, DefaultParameterValue(1), In, Out] ref int iLanaDrvIndex);
        /// <summary>
        /// Left out, the drive name defaults to "C". The string goes in and comes back as a BSTR,
        /// so the caller's variable can change after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetHardInfo_DiskVolumeCode([MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("C"), In, Out] ref string strDrvName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetHardInfo_DiskVolumeName([MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("C"), In, Out] ref string strDrvName);
        /// <summary>
        /// Both indices are optional. Omitting both passes 1 for the drive index and 0 for the info
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetHardInfo_DiskPhysicsInfo([Optional, DefaultParameterValue(1), In, Out] ref int iDrvIndex, [Optional, DefaultParameterValue(0), In, Out] ref int iInfoType);
        /// <summary>
        /// This is the only member of the class that takes no arguments, so its result depends only
        /// on the machine it runs on.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCurComputerName();
        /// <summary>
        /// The bool is marshalled with COM's default boolean conversion. Omitting both arguments
        /// passes index 1 and true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetEthernetInfo_LocalIPAddress([Optional, DefaultParameterValue(1), In, Out] ref int iDrvIndex, [Optional, DefaultParameterValue(true), In, Out] ref bool bActiveLanIP);
    }

    /// <summary>
    /// ComSourceInterfaces names torriMex.__epassMain5 as the outgoing interface, which is what
    /// lets RemoveuDisk and InsertuDisk below be raised from native code.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("7cf43af5-fb33-4209-b7be-80c9024caf2c")]
    [ClassInterface(ClassInterfaceType.None), ComImport]
    [ComSourceInterfaces("torriMex.__epassMain5\0\0")]
    public class epassMain5Class : _epassMain5, epassMain5, __epassMain5_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        public virtual extern bool EditUserKeyPIN([MarshalAs(UnmanagedType.BStr), In, Out] ref string sNewPIN);
        /// <summary>
        /// Only str_SystemName must be given. The date default comes from DateTimeConstant as a
        /// tick count, not from DefaultParameterValue, because C# cannot write a DateTime literal
        /// as a default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
        public virtual extern bool InitUDrv([MarshalAs(UnmanagedType.BStr), In, Out] ref string str_SystemName, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string str_InputPass, [DateTimeConstant(633347424000000000L), Optional, In, Out] ref DateTime Dte_InputCurDate, [Optional, DefaultParameterValue(true), In, Out] ref bool Bln_AllowUseUsbHD, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_RegCompanyName, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_RegSN);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Get_StrUserUkeySn();
        /// <summary>
        /// Bln_GetLogListInfo is Optional but declares no default value, unlike the two parameters
        /// that follow it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        public virtual extern bool ReadKey([Optional, In, Out] ref bool Bln_GetLogListInfo, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_SelectCurUseDiskWord, [Optional, DefaultParameterValue(false), In, Out] ref bool bln_UserSelectAvailableDiskWord);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        public virtual extern bool ClearePassFile();
        /// <summary>
        /// The arguments from Str_EncryptText onward follow the same order and defaults as the
        /// matching tail of PushUserLicence. Str_UserLabelText and Str_SelectuDiskPartitionWord are
        /// Optional with no declared default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        public virtual extern bool WriteKey([MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_EncryptText, [MarshalAs(UnmanagedType.BStr), Optional, In, Out] ref string Str_UserLabelText, [Optional, DefaultParameterValue(true), In, Out] ref bool bln_ShowMakeWindows, [MarshalAs(UnmanagedType.BStr), Optional, In, Out] ref string Str_SelectuDiskPartitionWord, [Optional, DefaultParameterValue(1), In, Out] ref int Lng_EncryptLevel, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowUserTimer, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowUserDays, [Optional, DefaultParameterValue(false), In, Out] ref bool Bln_AllowAnyTrigger, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowLogAmount, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_PINCode, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_PINTryInputTimes, [Optional, DefaultParameterValue(false), In, Out] ref bool Bln_UserEditPIN, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_ComputerName_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_EthernetMac_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_EthernetIP_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_DiskPhysicsSN_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_DiskCVolumeName_StringList);
        /// <summary>
        /// sUserUkeySN and Str_EncryptText are required. Licence-file creation defaults to true,
        /// with an empty save path.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000c)]
        public virtual extern bool PushUserLicence([MarshalAs(UnmanagedType.BStr), In, Out] ref string sUserUkeySN, [MarshalAs(UnmanagedType.BStr), In, Out] ref string Str_EncryptText, [Optional, DefaultParameterValue(true), In, Out] ref bool Bln_CreateLicenceFile, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_SaveLicenceFilePath, [MarshalAs(UnmanagedType.BStr), Optional, In, Out] ref string Str_UserLabelText, [Optional, DefaultParameterValue(1), In, Out] ref int Lng_EncryptLevel, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowUserTimer, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowUserDays, [Optional, DefaultParameterValue(false), In, Out] ref bool Bln_AllowAnyTrigger, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_AllowLogAmount, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_PINCode, [Optional, DefaultParameterValue(0), In, Out] ref int Lng_PINTryInputTimes, [Optional, DefaultParameterValue(false), In, Out] ref bool Bln_UserEditPIN, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_ComputerName_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_EthernetMac_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_EthernetIP_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_DiskPhysicsSN_StringList, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string Str_uKeyBin_DiskCVolumeName_StringList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        public virtual extern bool ImportUserLicence([Optional, DefaultParameterValue(false), In, Out] ref bool BlnImportText, [MarshalAs(UnmanagedType.BStr), Optional, In, Out] ref string strUserLicence);
        /// <summary>
        /// The result is marshalled from a VARIANT into object, so the caller has to check its
        /// runtime type before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Set_StrPINcode_fun([MarshalAs(UnmanagedType.BStr), In, Out] ref string strPINcode);
        /// <summary>
        /// Adding or removing a handler goes through the COM event source, which connects to the
        /// native object's outgoing interface.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event __epassMain5_RemoveuDiskEventHandler RemoveuDisk;
        /// <summary>
        /// Like RemoveuDisk, this event only fires on an object created through this class, because
        /// the COM event source is set up on that instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event __epassMain5_InsertuDiskEventHandler InsertuDisk;
    }
}
