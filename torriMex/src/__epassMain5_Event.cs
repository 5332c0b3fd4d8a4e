using System.Runtime.InteropServices;

namespace torriMex {
	/// <summary>
	/// Managed events of the key's event interface; handlers are attached through
	/// __epassMain5_EventProvider.
	/// </summary>
	[ComEventInterface(typeof(__epassMain5), typeof(__epassMain5_EventProvider))]
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface __epassMain5_Event {
		event __epassMain5_RemoveuDiskEventHandler RemoveuDisk;

		event __epassMain5_InsertuDiskEventHandler InsertuDisk;
	}
}
