/*
 * Receives the component's dispatch callbacks and forwards each one to its matching delegate
 * field, so .NET handlers can be attached per event. The flag is passed by reference both ways, so
 * a handler's change to it reaches the component.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace torriMex {
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class __epassMain5_SinkHelper : __epassMain5 {
		/// <summary>
		/// Starts at zero; nothing in this class reads or changes it afterwards.
		/// </summary>
		public int m_dwCookie;

		public __epassMain5_RemoveuDiskEventHandler m_RemoveuDiskDelegate;

		public __epassMain5_InsertuDiskEventHandler m_InsertuDiskDelegate;

		internal __epassMain5_SinkHelper() {
			m_dwCookie = 0;
			m_RemoveuDiskDelegate = null;
			m_InsertuDiskDelegate = null;
		}

		public void RemoveuDisk(string sDrv, ref bool isUseingDevice) {
			// With no handler attached the event is ignored, and isUseingDevice goes back to the
			// component unchanged.
			if (m_RemoveuDiskDelegate != null) {
				m_RemoveuDiskDelegate(sDrv, ref isUseingDevice);
			}
		}

		public void InsertuDisk(string sDrv, ref bool isUseingDevice) {
			// As with removal, when no handler is attached the flag goes back unchanged.
			if (m_InsertuDiskDelegate != null) {
				m_InsertuDiskDelegate(sDrv, ref isUseingDevice);
			}
		}
	}
}
