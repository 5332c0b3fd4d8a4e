using System;
using System.IO;
using System.Text;

namespace QuaviNex.Device
{
    /// <summary>
    /// Turns the reader's raw image (one grey byte per pixel, top row first) into a BMP file.
    /// </summary>
    public class BitmapFormat
    {
        private const int FILE_HEADER_SIZE = 14;
        private const int INFO_HEADER_SIZE = 40;
        private const int PALETTE_SIZE = 256 * 4;

        /// <summary>
        /// Writes raw as an 8-bit grey BMP (headers, 256-grey palette, rows bottom-up and padded
        /// to four bytes) into ms and leaves ms at its start.
        /// </summary>
        public static void GetBitmap(byte[] raw, int width, int height, ref MemoryStream ms)
        {
            int stride = (width + 3) / 4 * 4;
            int offBits = FILE_HEADER_SIZE + INFO_HEADER_SIZE + PALETTE_SIZE;
            BinaryWriter writer = new BinaryWriter(ms, Encoding.ASCII, true);

            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(offBits + stride * height);
            writer.Write(0);
            writer.Write(offBits);

            writer.Write(INFO_HEADER_SIZE);
            writer.Write(width);
            writer.Write(height);
            writer.Write((short)1);
            writer.Write((short)8);
            writer.Write(0);
            writer.Write(stride * height);
            writer.Write(0);
            writer.Write(0);
            writer.Write(256);
            writer.Write(0);

            for (int i = 0; i < 256; i++)
            {
                writer.Write((byte)i);
                writer.Write((byte)i);
                writer.Write((byte)i);
                writer.Write((byte)0);
            }

            byte[] padding = new byte[stride - width];
            for (int y = height - 1; y >= 0; y--)
            {
                writer.Write(raw, y * width, width);
                writer.Write(padding);
            }
            writer.Flush();
            ms.Position = 0;
        }
    }
}
