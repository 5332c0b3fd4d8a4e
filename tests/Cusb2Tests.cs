/*
 * Checks three things about Cusb2: that it encodes images as GIF, that it can write, read and
 * close a port, and that opening a port fails or succeeds as expected. The port test makes a named
 * pipe with mkfifo and has Cusb2 open it before the test opens its own read end. It then checks
 * bytes written from wr_data and bytes read into rd_data, and that closing the port leaves the
 * reader at end of file. The registry test builds the keys it needs under HKLM\SYSTEM, adds a file
 * at the device path Cusb2 opens, and removes both in finally blocks.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using USBPRINTDLL;
using Xunit;

public class Cusb2Tests
{
    /// <summary>
    /// The registry test uses libc's creat, close and unlink to create and remove the file named by
    /// the device path in the working folder.
    /// </summary>
    [DllImport("libc")] static extern int creat(string path, int mode);
    [DllImport("libc")] static extern int close(int fd);
    [DllImport("libc")] static extern int unlink(string path);

    [Fact]
    public void ImageToByteArrayGivesGifBytesOfTheSameImage()
    {
        using (var bitmap = new Bitmap(12, 7))
        {
            // The first four bytes must be the GIF signature, and decoding the bytes again must
            // give back the 12 x 7 size.
            byte[] bytes = new Cusb2().imageToByteArray(bitmap);
            Assert.Equal("GIF8", Encoding.ASCII.GetString(bytes, 0, 4));
            using (var image = Image.FromStream(new MemoryStream(bytes)))
                Assert.Equal(new Size(12, 7), image.Size);
        }
    }

    /// <summary>
    /// Loops because Stream.Read may return fewer bytes than asked for, as a pipe read does when
    /// only part of the written data has arrived.
    /// </summary>
    static byte[] Read(Stream stream, int count)
    {
        var bytes = new byte[count];
        for (int done = 0; done < count; )
            done += stream.Read(bytes, done, count - done);
        return bytes;
    }

    [Fact]
    public async Task WritesAndReadsAPortAndClosesIt()
    {
        // The process id keeps this pipe's name apart from pipes of other test processes. Any file
        // already at that path is deleted so that mkfifo can create the pipe.
        string port = Path.Combine(Path.GetTempPath(), "cusb2-port-" + Process.GetCurrentProcess().Id);
        File.Delete(port);
        Process.Start("mkfifo", port).WaitForExit();
        try
        {
            var usb = new Cusb2();
            // Cusb2 opens the port before the test opens its read end on the same pipe.
            Assert.True(usb.OnInitLptCort(port));
            using (var printer = new FileStream(port, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Filling wr_data with 1 to 64 lets one check cover the full 64-byte write and
                // another cover USBDataWrite(3), which must send only the first three bytes: 1, 2,
                // 3.
                for (int i = 0; i < 64; i++)
                    usb.wr_data[i] = (byte)(i + 1);
                Assert.True(usb.USBDataWrite());
                Assert.Equal(usb.wr_data, Read(printer, 64));
                Assert.True(usb.USBDataWrite(3));
                Assert.Equal(new byte[] { 1, 2, 3 }, Read(printer, 3));

                // A second handle writes into the same pipe. USBDataRead2 must return the byte
                // count, here 2, while USBDataRead must only return true; both leave the bytes at
                // the start of rd_data.
                using (var answer = new FileStream(port, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                {
                    answer.Write(Encoding.ASCII.GetBytes("OK"), 0, 2);
                    answer.Flush();
                    Assert.Equal(2u, usb.USBDataRead2());
                    Assert.Equal("OK", Encoding.ASCII.GetString(usb.rd_data, 0, 2));
                    answer.Write(Encoding.ASCII.GetBytes("go"), 0, 2);
                    answer.Flush();
                    Assert.True(usb.USBDataRead());
                    Assert.Equal("go", Encoding.ASCII.GetString(usb.rd_data, 0, 2));
                }

                // Once the port is closed no writer is left, so the printer's side reads its end.
                usb.CloseConnection();
                // The read runs on its own task. If it has not ended within 5 s, WhenAny returns
                // the delay instead and the test fails rather than hangs. A result of 0 bytes is
                // end of file.
                Task<int> end = Task.Run(() => printer.Read(new byte[1], 0, 1));
                Assert.Same(end, await Task.WhenAny(end, Task.Delay(5000)));
                Assert.Equal(0, await end);
            }
        }
        finally
        {
            // The pipe is removed even when an assertion above fails.
            File.Delete(port);
        }
    }

    [Fact]
    public void OpeningFailsWhereNoPortIs()
    {
        Assert.False(new Cusb2().OnInitUSB());
        Assert.False(new Cusb2().OnInitLptCort());
        Assert.False(new Cusb2().OnInitLptCort(Path.Combine(Path.GetTempPath(), "cusb2-no-port")));
    }

    [Fact]
    public void OnInitUSBNeedsThePrinterInTheRegistry()
    {
        // Everything below HKLM\SYSTEM in Mono's registry is the test's own, and goes after it.
        // The path Cusb2 opens for the printer listed below.
        string device = @"\\?\USB#Vid_067b&Pid_2305#5&2c8e5a1&0&1#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
        // The test expects to start with no SYSTEM key, so that deleting the whole tree at the end
        // removes only keys it created.
        Assert.Null(Registry.LocalMachine.OpenSubKey("SYSTEM"));
        try
        {
            // With no keys at all, opening printer 0 must fail.
            Assert.False(new Cusb2().OnInitUSB(0));
            using (RegistryKey system = Registry.LocalMachine.CreateSubKey("SYSTEM"))
            {
                // Select\Current = 1 points at ControlSet001. There, usbprint\Enum holds a Count
                // and one value per index; here index "0" holds a single instance id.
                system.CreateSubKey("Select").SetValue("Current", 1);
                using (RegistryKey printers = system.CreateSubKey(@"ControlSet001\Services\usbprint\Enum"))
                {
                    printers.SetValue("Count", 1);
                    printers.SetValue("0", @"USB\Vid_067b&Pid_2305\5&2c8e5a1&0&1");
                }
            }
            // Listed, but not plugged in.
            Assert.False(new Cusb2().OnInitUSB(0));
            // Here the printer's device path is a file of that name in the working folder.
            close(creat(device, 0x180));
            // Once a file exists at the device path, the same registry entries let OnInitUSB(0)
            // succeed.
            Assert.True(new Cusb2().OnInitUSB(0));
        }
        finally
        {
            // Passing false to DeleteSubKeyTree means no exception is thrown if SYSTEM was never
            // created.
            unlink(device);
            Registry.LocalMachine.DeleteSubKeyTree("SYSTEM", false);
        }
    }
}
