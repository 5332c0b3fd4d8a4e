using System.Runtime.InteropServices;

namespace torriMex {
	/// <summary>
	/// Coclass interface of the computer-info class.
	/// </summary>
	[ComImport]
	[Guid("3ADE43F5-60F5-4929-BC9C-64DB3E8AAA88")]
	[CoClass(typeof(cls_GetComputerInfoClass))]
	public interface cls_GetComputerInfo : _cls_GetComputerInfo {
	}
}
