// STAND-IN. This file stands for the native half of the mixed-mode IxneMex assembly: the encoder
// SDK, its C++ wrapper functions and the C++ runtime's new/delete, which cannot be had. It is
// managed code with the members IxneMex.cs calls. The encoding here is a stand-in, not a codec:
// samples become interleaved 16-bit words. The licence source always refuses (0 total, 0 used).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IxneMex
{
    internal static unsafe class NativeModule
    {
        private const int NoInstance = -1;
        private const int NoFile = -2;

        /// <summary>
        /// One encoder instance, found through the number stored at offset 0 of the wrapper block.
        /// </summary>
        private sealed class Instance
        {
            public FentetiaDigitalPlusEncodeParamsM Params = Defaults();
            public Guid Id;
            public FileStream File;
        }

        private static readonly object Lock = new object();
        // Allocations keyed by their low 32 bits, since IxneMex keeps addresses in int slots.
        private static readonly Dictionary<int, IntPtr> Blocks = new Dictionary<int, IntPtr>();
        private static readonly Dictionary<int, Instance> Instances = new Dictionary<int, Instance>();
        private static int m_lastInstance;
        private static readonly XmlSerializer Xml = new XmlSerializer(typeof(FentetiaDigitalPlusEncodeParamsM));

        #region C++ runtime

        public static void * @new(uint size)
        {
            IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
            lock (Lock) Blocks[(int)(long)p] = p;
            return (void *) p;
        }

        public static void delete(void * p)
        {
            IntPtr block;
            lock (Lock)
            {
                // A pointer that never came from @new, including null, is ignored here and nothing
                // is freed, whereas standard C++ delete is a no-op only for null and leaves any
                // other pointer it did not allocate undefined.
                if (!Blocks.TryGetValue((int)(long)p, out block)) return;
                Blocks.Remove((int)(long)p);
            }
            Marshal.FreeHGlobal(block);
        }

        #endregion

        #region Encoder SDK

        public static int SCDDP_Encoder_Startup()
        {
            return 0;
        }

        public static int SCDDP_Encoder_Shutdown()
        {
            return 0;
        }

        /// <summary>
        /// Writes the new instance's number (never 0) as an int at offset 0 of the block.
        /// </summary>
        public static int SCDDP_Encoder_CreateInstance(void ** encoder)
        {
            lock (Lock)
            {
                int id = ++m_lastInstance;
                Instances[id] = new Instance();
                (*(int *) encoder) = id;
            }
            return 0;
        }

        public static int SCDDP_Encoder_DestroyInstance(uint encoder)
        {
            Instance i;
            lock (Lock)
            {
                if (!Instances.TryGetValue((int) encoder, out i)) return NoInstance;
                Instances.Remove((int) encoder);
            }
            if (i.File != null) i.File.Close();
            return 0;
        }

        #endregion

        #region Wrapper functions

        private static Instance Find(IxneMexEncoderU * u)
        {
            Instance i = null;
            if (u != null) lock (Lock) Instances.TryGetValue(*(int *) u, out i);
            return i;
        }

        public static int WrapperStartup(IxneMexEncoderU * u)
        {
            return SCDDP_Encoder_Startup();
        }

        public static int WrapperShutdown(IxneMexEncoderU * u)
        {
            return SCDDP_Encoder_Shutdown();
        }

        public static int WrapperCreateInstance(IxneMexEncoderU * u)
        {
            return SCDDP_Encoder_CreateInstance((void **) u);
        }

        public static int WrapperDestroyInstance(IxneMexEncoderU * u)
        {
            if (Find(u) == null) return NoInstance;
            int r = SCDDP_Encoder_DestroyInstance((uint)(*(int *) u));
            (*(int *) u) = 0;
            return r;
        }

        public static int WrapperSetID(IxneMexEncoderU * u, Guid id)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            i.Id = id;
            return 0;
        }

        /// <summary>
        /// The licence source refuses: no licences, none consumed.
        /// </summary>
        public static int WrapperLicenseStatus(IxneMexEncoderU * u, ref short totalLicenses, ref short licensesConsumed)
        {
            if (Find(u) == null) return NoInstance;
            totalLicenses = 0;
            licensesConsumed = 0;
            return 0;
        }

        private static FentetiaDigitalPlusEncodeParamsM Defaults()
        {
            FentetiaDigitalPlusEncodeParamsM p = new FentetiaDigitalPlusEncodeParamsM();
            p.m_audioCodingMode = 2;    // two channels, left and right
            p.m_bitRate = 448;
            p.m_sampleRate = 48000;
            return p;
        }

        private static string ToXml(FentetiaDigitalPlusEncodeParamsM p)
        {
            StringWriter w = new StringWriter();
            Xml.Serialize(w, p);
            return w.ToString();
        }

        private static FentetiaDigitalPlusEncodeParamsM FromXml(string xml)
        {
            return (FentetiaDigitalPlusEncodeParamsM) Xml.Deserialize(new StringReader(xml));
        }

        public static int WrapperGetDefaultEncodeParams(IxneMexEncoderU * u, ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            if (Find(u) == null) return NoInstance;
            @params = Defaults();
            return 0;
        }

        public static int WrapperSetEncodeParams(IxneMexEncoderU * u, ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            i.Params = FromXml(ToXml(@params));
            return 0;
        }

        public static int WrapperGetEncodeParams(IxneMexEncoderU * u, ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            @params = FromXml(ToXml(i.Params));
            return 0;
        }

        public static int WrapperSetEncodeParamsXML(IxneMexEncoderU * u, ref string xml)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            i.Params = FromXml(xml);
            return 0;
        }

        public static int WrapperGetEncodeParamsXML(IxneMexEncoderU * u, ref string xml)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            xml = ToXml(i.Params);
            return 0;
        }

        /// <summary>
        /// The stand-in encoding: sample(s, c) of each channel, interleaved, as 16-bit words.
        /// </summary>
        private static ushort[] Words(short numChannelsIn, int numSamplesIn, Func<int, int, int> sample)
        {
            ushort[] words = new ushort[numChannelsIn * numSamplesIn];
            for (int s = 0; s < numSamplesIn; s++)
                for (int c = 0; c < numChannelsIn; c++)
                    words[s * numChannelsIn + c] = (ushort) sample(s, c);
            return words;
        }

        private static int From24(byte[] b, int k)
        {
            return b[k + 1] | (b[k + 2] << 8);
        }

        private static int FromFloat(float f)
        {
            return (short) Math.Round(Math.Max(-1f, Math.Min(1f, f)) * 32767f);
        }

        private static int ToBuffer(IxneMexEncoderU * u, short numChannelsIn, int numSamplesIn, Func<int, int, int> sample, ref ushort[] outputBuffer)
        {
            if (Find(u) == null) return NoInstance;
            ushort[] words = Words(numChannelsIn, numSamplesIn, sample);
            if (outputBuffer == null || outputBuffer.Length < words.Length) outputBuffer = new ushort[words.Length];
            Array.Copy(words, outputBuffer, words.Length);
            return words.Length;
        }

        private static int ToFile(IxneMexEncoderU * u, short numChannelsIn, int numSamplesIn, Func<int, int, int> sample)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            if (i.File == null) return NoFile;
            ushort[] words = Words(numChannelsIn, numSamplesIn, sample);
            byte[] bytes = new byte[words.Length * 2];
            for (int k = 0; k < words.Length; k++)
            {
                bytes[2 * k] = (byte) words[k];
                bytes[2 * k + 1] = (byte)(words[k] >> 8);
            }
            i.File.Write(bytes, 0, bytes.Length);
            return words.Length;
        }

        public static int WrapperEncodeInterleaved16ToBuffer(IxneMexEncoderU * u, ref short[] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            short[] x = inputBuffer;
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => x[s * numChannelsIn + c], ref outputBuffer);
        }

        public static int WrapperEncode16ToBuffer(IxneMexEncoderU * u, ref short[][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            short[][] x = inputBuffer;
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => x[c][s], ref outputBuffer);
        }

        public static int WrapperEncodeInterleaved24ToBuffer(IxneMexEncoderU * u, byte[] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => From24(inputBuffer, (s * numChannelsIn + c) * 3), ref outputBuffer);
        }

        public static int WrapperEncode24ToBuffer(IxneMexEncoderU * u, ref byte[][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            byte[][] x = inputBuffer;
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => From24(x[c], s * 3), ref outputBuffer);
        }

        public static int WrapperEncodeInterleavedFloatToBuffer(IxneMexEncoderU * u, float[] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => FromFloat(inputBuffer[s * numChannelsIn + c]), ref outputBuffer);
        }

        public static int WrapperEncodeFloatToBuffer(IxneMexEncoderU * u, ref float[][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort[] outputBuffer)
        {
            float[][] x = inputBuffer;
            return ToBuffer(u, numChannelsIn, numSamplesIn, (s, c) => FromFloat(x[c][s]), ref outputBuffer);
        }

        /// <summary>
        /// Nothing is held back between calls, so the flush is done at once with no words.
        /// </summary>
        public static int WrapperEndBufferEncode(IxneMexEncoderU * u, ref ushort[] outputBuffer, ref bool done)
        {
            if (Find(u) == null) return NoInstance;
            done = true;
            return 0;
        }

        public static int WrapperInitializeFileEncode(IxneMexEncoderU * u, string outputPath)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            if (i.File != null) i.File.Close();
            i.File = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
            return 0;
        }

        public static int WrapperEncodeInterleaved16ToFile(IxneMexEncoderU * u, short[] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => inputBuffer[s * numChannelsIn + c]);
        }

        public static int WrapperEncode16ToFile(IxneMexEncoderU * u, ref short[][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            short[][] x = inputBuffer;
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => x[c][s]);
        }

        public static int WrapperEncodeInterleaved24ToFile(IxneMexEncoderU * u, byte[] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => From24(inputBuffer, (s * numChannelsIn + c) * 3));
        }

        public static int WrapperEncode24ToFile(IxneMexEncoderU * u, ref byte[][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            byte[][] x = inputBuffer;
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => From24(x[c], s * 3));
        }

        public static int WrapperEncodeInterleavedFloatToFile(IxneMexEncoderU * u, float[] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => FromFloat(inputBuffer[s * numChannelsIn + c]));
        }

        public static int WrapperEncodeFloatToFile(IxneMexEncoderU * u, ref float[][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            float[][] x = inputBuffer;
            return ToFile(u, numChannelsIn, numSamplesIn, (s, c) => FromFloat(x[c][s]));
        }

        public static int WrapperEndFileEncode(IxneMexEncoderU * u)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            if (i.File == null) return NoFile;
            i.File.Close();
            i.File = null;
            return 0;
        }

        /// <summary>
        /// Shows the instance's params as properties, one per public field, for the PropertyGrid.
        /// </summary>
        private sealed class ParamsView : CustomTypeDescriptor
        {
            private sealed class Field : PropertyDescriptor
            {
                private readonly FieldInfo m_field;
                public Field(FieldInfo f) : base(f.Name, null) { m_field = f; }
                public override Type ComponentType { get { return m_field.DeclaringType; } }
                public override Type PropertyType { get { return m_field.FieldType; } }
                public override bool IsReadOnly { get { return false; } }
                public override bool CanResetValue(object component) { return false; }
                public override void ResetValue(object component) { }
                public override bool ShouldSerializeValue(object component) { return false; }
                public override object GetValue(object component) { return m_field.GetValue(((ParamsView) component).m_params); }
                public override void SetValue(object component, object value) { m_field.SetValue(((ParamsView) component).m_params, value); }
            }

            private readonly FentetiaDigitalPlusEncodeParamsM m_params;
            public ParamsView(FentetiaDigitalPlusEncodeParamsM p) { m_params = p; }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
            public override PropertyDescriptorCollection GetProperties()
            {
                List<PropertyDescriptor> list = new List<PropertyDescriptor>();
                foreach (FieldInfo f in typeof(FentetiaDigitalPlusEncodeParamsM).GetFields())
                    list.Add(new Field(f));
                return new PropertyDescriptorCollection(list.ToArray());
            }
        }

        /// <summary>
        /// Modal settings window; edits go straight into the instance's params.
        /// </summary>
        public static int WrapperShowWindow(IxneMexEncoderU * u, uint parent)
        {
            Instance i = Find(u);
            if (i == null) return NoInstance;
            using (Form form = new Form())
            {
                form.Text = "Encoder settings";
                form.Size = new System.Drawing.Size(761, 497);
                form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new ParamsView(i.Params) });
                form.ShowDialog(Control.FromHandle((IntPtr) parent));
            }
            return 0;
        }

        #endregion
    }
}
