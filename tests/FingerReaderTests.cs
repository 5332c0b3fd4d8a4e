/*
 * Tests FingerReader against zkfp2. zkfp2.PlaceFinger feeds in one capture. The reader then calls
 * the callback given to its constructor, which asks the reader for the enrolment or identification
 * result and queues it. Press waits up to five seconds for that queued answer. Each test gets a
 * new reader with the library initialised and device 0 opened; Dispose closes and frees them. A
 * finger is random bytes seeded by its number, so the same number always gives the same template.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using libzkfpcsharp;
using QuaviNex.Device;
using Xunit;
using Code = QuaviNex.Device.FingerReader.RegisteredReturnCode;

public class FingerReaderTests : IDisposable
{
    // What the reader's callback answered for each capture, as a program's callback would ask.
    private readonly BlockingCollection<object[]> answers = new BlockingCollection<object[]>();
    private readonly FingerReader reader;

    public FingerReaderTests()
    {
        // bIsRegister decides whether the answer is an enrolment result or an identify/verify
        // result with its matched template and score.
        reader = new FingerReader((bIsRegister, bIdentify) =>
        {
            string s = null;
            int score = 0;
            if (bIsRegister)
                answers.Add(new object[] { reader.RegisteredFingerprints(ref s), s });
            else
                answers.Add(new object[] { reader.IdentifyFingerprintsInDB(bIdentify, ref s, ref score), s, score });
        });
        Assert.Equal(1, reader.InitLibrary());
        Assert.True(reader.OpenDevice(0));
    }

    public void Dispose()
    {
        reader.CloseDevice();
        reader.FreeLibrary();
    }

    private static byte[] Finger(int n)
    {
        var template = new byte[zkfp2.TemplateLength];
        // Seeding Random with n makes the template repeatable, so Finger(1) always gives the same
        // bytes.
        new Random(n).NextBytes(template);
        return template;
    }

    private object[] Press(int finger, byte[] image = null)
    {
        zkfp2.PlaceFinger(image ?? new byte[0], Finger(finger));
        object[] answer;
        Assert.True(answers.TryTake(out answer, 5000));
        return answer;
    }

    [Fact]
    public void EnrolMergesThreePressesOfOneFinger()
    {
        // A stored template shorter than this finger's, verified before the enrolment.
        reader.VerifyFingerprint(Convert.ToBase64String(Finger(2), 0, 256));
        Assert.True(reader.EnrollFingerprint());
        // Press one counts toward enrolment. A different finger is reported as such, a third press
        // of finger 1 still reports fewer than three, and the next press merges into finger 1's
        // own template.
        Assert.Equal(Code.RegisteredRegisterCountNotThreeTimes, Press(1)[0]);
        Assert.Equal(Code.RegisteredDifferentFingers, Press(2)[0]);
        Assert.Equal(Code.RegisteredRegisterCountNotThreeTimes, Press(1)[0]);
        Assert.Equal(new object[] { Code.RegisteredOK, Convert.ToBase64String(Finger(1)) }, Press(1));
    }

    [Fact]
    public void IdentifyFindsThePressedFingerAmongSeveral()
    {
        var stored = new List<string> { Convert.ToBase64String(Finger(1)), Convert.ToBase64String(Finger(2)), Convert.ToBase64String(Finger(3)) };
        Assert.True(reader.IdentifyFingerprint(stored));
        object[] found = Press(2);
        Assert.Equal(true, found[0]);
        Assert.Equal(stored[1], found[1]);
        // A match reports a positive score; finger 4 is not in the list, so it is not found.
        Assert.True((int)found[2] > 0);
        Assert.Equal(false, Press(4)[0]);
    }

    [Fact]
    public void VerifyMatchesTheSameFingerOnly()
    {
        reader.VerifyFingerprint(Convert.ToBase64String(Finger(1)));
        Assert.Equal(true, Press(1)[0]);
        Assert.Equal(false, Press(2)[0]);
    }

    [Fact]
    public void CurrentImageIsTheLastCaptureTopRowFirst()
    {
        int width = zkfp2.ImageWidth, height = zkfp2.ImageHeight;
        var image = new byte[width * height];
        // Each byte equals its row index cut to a byte, so pixel (x, y) is grey level y. Row 1
        // reading 1 and row 200 reading 200 show the image is not flipped.
        for (int i = 0; i < image.Length; i++)
            image[i] = (byte)(i / width);
        Press(1, image);
        using (Bitmap bmp = reader.GetCurrentFingerprintsImage())
        {
            Assert.Equal(new Size(width, height), bmp.Size);
            Assert.Equal(Color.FromArgb(1, 1, 1), bmp.GetPixel(width - 1, 1));
            Assert.Equal(Color.FromArgb(200, 200, 200), bmp.GetPixel(0, 200));
        }
    }

    [Fact]
    public void CloseAndFreeStopCapturingUntilReopened()
    {
        reader.CloseDevice();
        reader.FreeLibrary();
        Assert.False(reader.IsOpenDevice || reader.IsInit);
        zkfp2.PlaceFinger(new byte[0], Finger(1));
        object[] answer;
        // While the device is closed and the library freed, no answer arrives within 0.6 seconds.
        // Once reopened, the capture placed earlier is answered.
        Assert.False(answers.TryTake(out answer, 600));
        Assert.Equal(1, reader.InitLibrary());
        Assert.True(reader.OpenDevice(0));
        Assert.True(answers.TryTake(out answer, 5000));
    }
}
