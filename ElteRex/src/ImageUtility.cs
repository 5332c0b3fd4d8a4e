using System.Drawing;
using System.Drawing.Imaging;

namespace ElteRex
{
    /// <summary>
    /// 图片绘制辅助
    /// </summary>
    public static class ImageUtility
    {
        /// <summary>
        /// 从程序集内嵌资源创建新图片，由调用者释放
        /// </summary>
        public static Bitmap GetResourceImage(string name)
        {
            return new Bitmap(typeof(ImageUtility).Assembly.GetManifestResourceStream(name));
        }

        /// <summary>
        /// Draws one frame of a horizontal strip of frameCount equal frames into dest. Frames are
        /// counted from 0 at the left, so the button's states pick frames 1 (Normal, also used when
        /// focused), 2 (MouseOver), 3 (MouseDown) and 4 (Disable); frame 0 of the default
        /// five-frame strip is picked by none of them. The margins (Left, Top, Right, Bottom) are
        /// drawn unstretched and the middle is stretched to fill dest.
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap image, Rectangle dest, Rectangle margins, int frame, int frameCount)
        {
            int w = image.Width / frameCount, h = image.Height, x = frame * w;
            int[] sx = { x, x + margins.Left, x + w - margins.Right, x + w };
            int[] sy = { 0, margins.Top, h - margins.Bottom, h };
            int[] dx = { dest.Left, dest.Left + margins.Left, dest.Right - margins.Right, dest.Right };
            int[] dy = { dest.Top, dest.Top + margins.Top, dest.Bottom - margins.Bottom, dest.Bottom };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                // Keeps the stretched pieces from blending in pixels of the neighbouring frame.
                attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (dx[i + 1] > dx[i] && dy[j + 1] > dy[j] && sx[i + 1] > sx[i] && sy[j + 1] > sy[j])
                        {
                            g.DrawImage(image, Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]), sx[i], sy[j], sx[i + 1] - sx[i], sy[j + 1] - sy[j], GraphicsUnit.Pixel, attributes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 按对齐方式水平放置内容：保留Y和Height
        /// </summary>
        public static Rectangle HAlignWithin(Size content, Rectangle bounds, ContentAlignment align)
        {
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                bounds.X += (bounds.Width - content.Width) / 2;
            }
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                bounds.X = bounds.Right - content.Width;
            }
            bounds.Width = content.Width;
            return bounds;
        }

        /// <summary>
        /// 按对齐方式垂直放置内容：保留X和Width
        /// </summary>
        public static Rectangle VAlignWithin(Size content, Rectangle bounds, ContentAlignment align)
        {
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                bounds.Y += (bounds.Height - content.Height) / 2;
            }
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                bounds.Y = bounds.Bottom - content.Height;
            }
            bounds.Height = content.Height;
            return bounds;
        }
    }
}
