/*
 * Exposes the embedded images by manifest name. Each read of a property loads a new Bitmap through
 * ImageUtility.GetResourceImage, so the caller owns each image and must dispose it.
 */
using System.Drawing;

namespace ElteRex.Properties
{
    /// <summary>
    /// 内嵌图片资源（src/Resources），每次读取返回新图片
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The name must match the manifest resource name exactly. If nothing matches, the resource
        /// stream is null and constructing the Bitmap throws.
        /// </summary>
        internal static Bitmap backspace { get { return ImageUtility.GetResourceImage("ElteRex.Resources.backspace.png"); } }

        internal static Bitmap ok { get { return ImageUtility.GetResourceImage("ElteRex.Resources.ok.png"); } }

        internal static Bitmap done { get { return ImageUtility.GetResourceImage("ElteRex.Resources.done.png"); } }

        internal static Bitmap small_arrow_down { get { return ImageUtility.GetResourceImage("ElteRex.Resources.small_arrow_down.png"); } }

        internal static Bitmap 上一页 { get { return ImageUtility.GetResourceImage("ElteRex.Resources.上一页.png"); } }

        internal static Bitmap 下一页 { get { return ImageUtility.GetResourceImage("ElteRex.Resources.下一页.png"); } }
    }
}
