using System.Drawing;
using System.IO;
using System.Text;
using USBPRINTDLL;
using Xunit;

public class Cusb2Tests
{
    [Fact]
    public void ImageToByteArrayGivesGifBytesOfTheSameImage()
    {
        using (var bitmap = new Bitmap(12, 7))
        {
            byte[] bytes = new Cusb2().imageToByteArray(bitmap);
            Assert.Equal("GIF8", Encoding.ASCII.GetString(bytes, 0, 4));
            using (var image = Image.FromStream(new MemoryStream(bytes)))
                Assert.Equal(new Size(12, 7), image.Size);
        }
    }
}
