/*
 * Exercises IxneMexEncoder one job per test: licence status, encode parameters as an object and as
 * XML, buffer and file encoding of 16-bit samples, disposal, the buffer-size property and the
 * settings window. Each test builds its own encoder in a using block, so Dispose runs when the
 * test ends. The file tests read the temporary file back only after EndFileEncode or Dispose has
 * run. The expected outputs are the input samples themselves, taken as unsigned 16-bit words.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IxneMex;
using Xunit;

/// <summary>
/// One test per job of the library, each through IxneMexEncoder and the native stand-in.
/// </summary>
public class IxneMexEncoderTests
{
    [Fact]
    public void LicenseStatusReadsNoLicences()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            // Both start at 5 so that the asserts show the call overwrote them with 0.
            short total = 5, consumed = 5;
            Assert.Equal(0, e.SCDDP_Encoder_LicenseStatus(ref total, ref consumed));
            Assert.Equal(0, total);
            Assert.Equal(0, consumed);
        }
    }

    [Fact]
    public void ParamsRoundTripAsStructAndXml()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            FentetiaDigitalPlusEncodeParamsM p = null;
            // The encoder fills p even though it starts as null, and the default sample rate it
            // reports is 48000.
            Assert.Equal(0, e.SCDDP_Encoder_GetDefaultEncodeParams(ref p));
            Assert.Equal(48000, p.m_sampleRate);
            p.m_bitRate = 192;
            p.m_lfeOn = true;
            Assert.Equal(0, e.SCDDP_Encoder_SetEncodeParams(ref p));
            FentetiaDigitalPlusEncodeParamsM back = null;
            e.SCDDP_Encoder_GetEncodeParams(ref back);
            Assert.Equal(192, back.m_bitRate);
            Assert.True(back.m_lfeOn);

            string xml = null;
            e.SCDDP_Encoder_GetEncodeParamsXML(ref xml);
            // Edits only the bit rate inside the XML text, so the read-back below shows that the
            // XML path changed m_bitRate from 192 to 640 and kept m_lfeOn.
            xml = xml.Replace("<m_bitRate>192<", "<m_bitRate>640<");
            e.SCDDP_Encoder_SetEncodeParamsXML(ref xml);
            e.SCDDP_Encoder_GetEncodeParams(ref back);
            Assert.Equal(640, back.m_bitRate);
            Assert.True(back.m_lfeOn);
        }
    }

    [Fact]
    public void BufferEncodeTakesWordsFromInterleavedAndPerChannelInput()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            ushort[] output = null;
            // Two channels of three samples return 2 × 3 = 6 words; a negative short comes back as
            // its 16-bit pattern, so -1 becomes 0xFFFF and -3 becomes 0xFFFD.
            Assert.Equal(6, e.SCDDP_Encoder_EncodeInterleaved16ToBuffer(new short[] { 1, -1, 2, -2, 3, -3 }, 2, 3, ref output));
            Assert.Equal(new ushort[] { 1, 0xFFFF, 2, 0xFFFE, 3, 0xFFFD }, output);

            short[][] channels = { new short[] { 10, 20 }, new short[] { 30, 40 } };
            // A one-element array is passed in, yet four words come back, so the call replaces the
            // array it is given.
            output = new ushort[1];
            // Per-channel arrays are interleaved frame by frame: channel 0 {10, 20} and channel 1
            // {30, 40} give 10, 30, 20, 40.
            Assert.Equal(4, e.SCDDP_Encoder_Encode16ToBuffer(ref channels, 2, 2, ref output));
            Assert.Equal(new ushort[] { 10, 30, 20, 40 }, output);

            bool done = false;
            Assert.Equal(0, e.SCDDP_Encoder_EndBufferEncode(ref output, ref done));
            Assert.True(done);
        }
    }

    [Fact]
    public void FileEncodeWritesTheWords()
    {
        string path = Path.GetTempFileName();
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            Assert.Equal(0, e.SCDDP_Encoder_InitializeFileEncode(path));
            Assert.Equal(4, e.SCDDP_Encoder_EncodeInterleaved16ToFile(new short[] { 0x0102, 0x0304, -1, 5 }, 2, 2));
            Assert.Equal(0, e.SCDDP_Encoder_EndFileEncode());
        }
        // Each word is written low byte first, so 0x0102 becomes 2, 1, and -1 becomes 0xFF, 0xFF.
        Assert.Equal(new byte[] { 2, 1, 4, 3, 0xFF, 0xFF, 5, 0 }, File.ReadAllBytes(path));
        File.Delete(path);
    }

    [Fact]
    public void DisposeDestroysTheInstanceAndClosesItsFile()
    {
        string path = Path.GetTempFileName();
        IxneMexEncoder e = new IxneMexEncoder();
        e.SCDDP_Encoder_InitializeFileEncode(path);
        e.SCDDP_Encoder_EncodeInterleaved16ToFile(new short[] { 1, 2 }, 2, 1);
        e.Dispose();
        // The bytes are already on disk after Dispose, with no EndFileEncode call, so disposing
        // closes the open file.
        Assert.Equal(new byte[] { 1, 0, 2, 0 }, File.ReadAllBytes(path));
        // A second Dispose must not throw.
        e.Dispose();
        File.Delete(path);
    }

    [Fact]
    public void FileEncodeBeforeInitializeFails()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            // Without InitializeFileEncode there is no file, and the call reports this as a
            // negative result.
            Assert.True(e.SCDDP_Encoder_EncodeInterleaved16ToFile(new short[] { 1, 2 }, 2, 1) < 0);
        }
    }

    [Fact]
    public void SetEncoderBufferSizeKeepsPositiveAndIgnoresZero()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        {
            e.SetEncoderBufferSize = 4096;
            // A zero size is ignored, so the earlier 4096 stays.
            e.SetEncoderBufferSize = 0;
            Assert.Equal(4096, e.SetEncoderBufferSize);
        }
    }

    [Fact]
    public void SettingsWindowOpensAndCloses()
    {
        using (IxneMexEncoder e = new IxneMexEncoder())
        using (Timer timer = new Timer { Interval = 200 })
        {
            System.Drawing.Size size = System.Drawing.Size.Empty;
            timer.Tick += (s, a) =>
            {
                // ShowWindow blocks this thread, so the WinForms timer ticks inside its message
                // loop; the last open form is taken to be the settings window.
                if (Application.OpenForms.Count == 0) return;
                Form f = Application.OpenForms[Application.OpenForms.Count - 1];
                size = f.Size;
                // The close is queued with BeginInvoke, and the timer stops so it closes only one
                // form.
                f.BeginInvoke(new Action(f.Close));
                timer.Stop();
            };
            timer.Start();
            Assert.Equal(0, e.SCDDP_Encoder_ShowWindow(0));
            // The window opened at the size the encoder reports through WindowWidth and
            // WindowHeight.
            Assert.Equal(new System.Drawing.Size(e.WindowWidth, e.WindowHeight), size);
        }
    }
}
