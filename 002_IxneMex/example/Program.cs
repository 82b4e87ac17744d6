/*
 * Runs an encoder through one fixed sequence: it queries the licence counts, fetches the default
 * encode params, changes two of them and writes them back, then encodes a tone once to a buffer
 * and once to a file. The file encode sits between an initialize call and an end call, and the
 * using block disposes the encoder afterwards.
 */
using System;
using System.IO;
using IxneMex;

namespace IxneMexExample
{
    /// <summary>
    /// Creates an encoder, shows its licence status, sets its params and encodes a short stereo
    /// tone to a buffer and to a file.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (IxneMexEncoder encoder = new IxneMexEncoder())
            {
                short total = 0, consumed = 0;
                encoder.SCDDP_Encoder_LicenseStatus(ref total, ref consumed);
                Console.WriteLine("Licences: {0} total, {1} consumed", total, consumed);

                FentetiaDigitalPlusEncodeParamsM p = new FentetiaDigitalPlusEncodeParamsM();
                // Because p starts from the defaults, every field other than bit rate and dialog
                // norm is written back at its default value.
                encoder.SCDDP_Encoder_GetDefaultEncodeParams(ref p);
                Console.WriteLine("Defaults: {0} Hz, {1} kbps, coding mode {2}", p.m_sampleRate, p.m_bitRate, p.m_audioCodingMode);
                p.m_bitRate = 256;
                p.m_dialogNorm = 27;
                encoder.SCDDP_Encoder_SetEncodeParams(ref p);

                // 10 ms of a 1 kHz tone at 48 kHz, left and right interleaved.
                const int samples = 480;
                short[] tone = new short[samples * 2];
                for (int s = 0; s < samples; s++)
                    tone[2 * s] = tone[2 * s + 1] = (short)(8000 * Math.Sin(2 * Math.PI * 1000 * s / 48000.0));

                ushort[] output = null;
                // output starts as null and is passed by ref, so any buffer it holds afterwards
                // was set by the call.
                int words = encoder.SCDDP_Encoder_EncodeInterleaved16ToBuffer(tone, 2, samples, ref output);
                Console.WriteLine("Buffer encode: {0} words", words);

                string path = Path.Combine(Path.GetTempPath(), "IxneMexExample.out");
                encoder.SCDDP_Encoder_InitializeFileEncode(path);
                words = encoder.SCDDP_Encoder_EncodeInterleaved16ToFile(tone, 2, samples);
                encoder.SCDDP_Encoder_EndFileEncode();
                Console.WriteLine("File encode: {0} words, {1} is {2} bytes", words, path, new FileInfo(path).Length);
            }
        }
    }
}
