using System.Runtime.InteropServices;

namespace torriMex {
	/// <summary>
	/// Coclass interface of the key's component: its default interface and its events.
	/// </summary>
	[ComImport]
	[Guid("19EC9F6B-0CB2-4071-8A1C-3C2D64B86B2F")]
	[CoClass(typeof(epassMain5Class))]
	public interface epassMain5 : _epassMain5, __epassMain5_Event {
	}
}
