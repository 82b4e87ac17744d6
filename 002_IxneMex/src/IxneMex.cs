/*
 * Wraps a native audio encoder in a disposable managed class, alongside a managed holder for its
 * encode settings. The constructor allocates a 12-byte native block holding the encoder handle, an
 * output buffer pointer and that buffer's size. It then runs NativeModule's startup and instance
 * creation and allocates the output buffer. Destroy tears all of this down and is reached from
 * both Dispose and the finalizer. Every public SCDDP_Encoder_* method passes that same block
 * pointer to a matching NativeModule.Wrapper* function and turns any exception into a -1 return,
 * so callers see status codes rather than exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxneMex
{
	#region IxneMex Native Structures
	
	/// <summary>
	/// Settings record passed by ref to the Set/Get params wrappers; because it is a class, ref
	/// hands over the variable itself, so the callee may assign a different instance to it.
	/// </summary>
	public class FentetiaDigitalPlusEncodeParamsM
	{
        /// <summary>
        /// Fields are public and mutable with no range checks here; whatever a caller stores is
        /// passed through unchanged.
        /// </summary>
        public int m_audioCodingMode;
        public int m_bitRate;
        public int m_sampleRate;
		public bool m_timecodeEnabled;
		public int m_timecodeFormat;
        public int m_startingTimecodeHours;
        public int m_startingTimecodeMinutes;
        public int m_startingTimecodeSeconds;
        public int m_startingTimecodeFrames;
        public int m_centerDownmix;
        public int m_surroundDownmix;
		public bool m_lfeOn;
        public int m_dialogNorm;
        public int m_bitstreamMode;
		public bool m_audioProdEnabled;
		public bool m_copyrightExists;
		public bool m_isOriginal;
        public int m_mixingLevel;
        public int m_roomType;
        public int m_primaryLevel;
        public int m_fentetiaSurroundMode;
        public int m_dynRangeProfile;
        public int m_rfDynRangeProfile;
		public bool m_rfOvermodProtection;
		public bool m_bandwidthLowpassFilter;
		public bool m_lfeLowpassFilter;
		public bool m_surroundPhaseShift;
		public bool m_surroundAttenuation;
		public bool m_dcHighpassFilter;
        public int m_target;
        public int m_preferredStereoDownmixMode;
        public int m_ltRtCenterMixLevel;
        public int m_ltRtSurroundMixLevel;
        public int m_loRoCenterMixLevel;
        public int m_loRoSurroundMixLevel;
        public int m_fentetiaSurroundEXMode;
		public bool m_headphoneMode;
        public int m_adConverterType;
        public int m_userEncodeInfo;

        /// <summary>
        /// Zeroes every int and clears every bool, which matches the CLR defaults, so a new
        /// instance is all zero until a caller fills it or passes it to a Get wrapper.
        /// </summary>
        public FentetiaDigitalPlusEncodeParamsM()
        {
            m_audioCodingMode = 0;
            m_bitRate = 0;
            m_sampleRate = 0;
            m_timecodeEnabled = false;
            m_timecodeFormat = 0;
            m_startingTimecodeHours = 0;
            m_startingTimecodeMinutes = 0;
            m_startingTimecodeSeconds = 0;
            m_startingTimecodeFrames = 0;
            m_centerDownmix = 0;
            m_surroundDownmix = 0;
            m_lfeOn = false;
            m_dialogNorm = 0;
            m_bitstreamMode = 0;
            m_audioProdEnabled = false;
            m_copyrightExists = false;
            m_isOriginal = false;
            m_mixingLevel = 0;
            m_roomType = 0;
            m_primaryLevel = 0;
            m_fentetiaSurroundMode = 0;
            m_dynRangeProfile = 0;
            m_rfDynRangeProfile = 0;
            m_rfOvermodProtection = false;
            m_bandwidthLowpassFilter = false;
            m_lfeLowpassFilter = false;
            m_surroundPhaseShift = false;
            m_surroundAttenuation = false;
            m_dcHighpassFilter = false;
            m_target = 0;
            m_preferredStereoDownmixMode = 0;
            m_ltRtCenterMixLevel = 0;
            m_ltRtSurroundMixLevel = 0;
            m_loRoCenterMixLevel = 0;
            m_loRoSurroundMixLevel = 0;
            m_fentetiaSurroundEXMode = 0;
            m_headphoneMode = false;
            m_adConverterType = 0;
            m_userEncodeInfo = 0;
        }
	}

	#endregion

    // Native encoder wrapper: encoder instance at offset 0, output buffer at 4, buffer size at 8.
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct IxneMexEncoderU
    {
    }
	
    /// <summary>
    /// Owns one native block for its whole lifetime; after Destroy runs, m_wrapperU is null and
    /// every wrapper method passes that null on to NativeModule.
    /// </summary>
    unsafe public class IxneMexEncoder : System.IDisposable
    {
        /// <summary>
        /// Managed copy of the size stored at offset 8 of the block; the property getter reads this
        /// copy, not the native value.
        /// </summary>
        private int m_maxOutputBufferSize;
        /// <summary>
        /// Null when the constructor's allocation returned null, and again after Destroy.
        /// </summary>
        unsafe private IxneMexEncoderU *m_wrapperU;

        public unsafe IxneMexEncoder()
        {
            // Starts at 1024, the same value written into the block at offset 8 below, so the two
            // agree from the start.
            m_maxOutputBufferSize = 1024;

            // Everything inside the if is skipped when the allocation returns null, leaving
            // m_wrapperU null with no encoder started.
            IxneMexEncoderU * outU = (IxneMexEncoderU *) NativeModule.@new(12U);
            try
            {
                if (outU != null)
                {
                    int * outSetEncoderBufferSizeU = (int *)((byte *) outU + 8U);
                    (*outSetEncoderBufferSizeU) = 1024;
                    int * outMEncoderU = (int *)((byte *) outU + 0U);
                    (*outMEncoderU) = 0;
                    NativeModule.SCDDP_Encoder_Startup();
                    int * encoderU = (int *)((byte *) outU + 0U);
                    (*encoderU) = 0;
                    // The block pointer is passed as void**, so the native call writes the new
                    // encoder handle into offset 0, the first field of the block.
                    NativeModule.SCDDP_Encoder_CreateInstance((void **) outU);
                    uint size = (uint) (*outSetEncoderBufferSizeU);
                    uint newExpression;
                    // Doubles the stored size, saturating at 4294967295 for values above
                    // int.MaxValue, which is how a negative int read as uint would arrive; with
                    // the default 1024 the request is 2048.
                    if (size <= 2147483647U)
                    {
                        newExpression = size << 1;
                    }
                    else
                    {
                        newExpression = 4294967295U;
                    }
                    
                    void * temp = (void *) NativeModule.@new(newExpression);
                    int * outMOutputBufferUU = (int *)((byte *) outU + 4U);
                    (*outMOutputBufferUU) = (int) temp;
                }
            }
            catch 
            {
                // If any step throws, the block is released and the exception rethrown, so
                // m_wrapperU is never assigned a partly built block.
                NativeModule.delete(outU);
                throw;
            }

            m_wrapperU = outU;
        }

        /// <summary>
        /// Finalizer path; Destroy is the same teardown used by Dispose.
        /// </summary>
        ~IxneMexEncoder()
        {
            Dispose(false);
        }

        unsafe private void Destroy()
        {
            IxneMexEncoderU * inT = m_wrapperU;
            if (inT != null)
            {
                int * encoderU = (int *)((byte *) inT + 0U);
                uint encoderU1 = (uint)(*encoderU);
                // A zero handle means no instance was created or it was already destroyed, so
                // DestroyInstance is only called for a live handle.
                if (encoderU1 != 0U)
                {
                    NativeModule.SCDDP_Encoder_DestroyInstance(encoderU1);
                    // The handle slot is cleared straight after destruction, before the block
                    // itself is freed.
                    int * outMEncoderU = (int *)((byte *) inT + 0U);
                    (*outMEncoderU) = 0;
                }
                
                // Runs after DestroyInstance, mirroring the constructor, where Startup precedes
                // CreateInstance.
                NativeModule.SCDDP_Encoder_Shutdown();
                int * outMOutputBufferUU = (int *)((byte *) inT + 4U);
                // The output buffer is freed before the block that holds its address; the reverse
                // order would read offset 4 from freed memory.
                NativeModule.delete((void *) (*outMOutputBufferUU));
                NativeModule.delete(inT);
                // Cleared so a second Dispose frees nothing twice.
                m_wrapperU = null;
            }
        }

        /// <summary>
        /// Constants that touch no native state, so they still return after disposal.
        /// </summary>
        public int WindowWidth
        {
            get
            {
                return 761;
            }
        }

        public int WindowHeight
        {
            get
            {
                return 497;
            }
        }

        /// <summary>
        /// Getter returns the managed copy; the setter replaces the native output buffer using the
        /// same doubling rule as the constructor.
        /// </summary>
        public unsafe int SetEncoderBufferSize
        {
            get
            {
                return m_maxOutputBufferSize;
            }
            set
            {
                IxneMexEncoderU * inT = m_wrapperU;
                byte *
                tmp1  = (byte *) inT + 8U;
                // Zero or negative values are ignored entirely: neither the size copies nor the
                // buffer change.
                if (value > 0)
                {
                    // Both size copies are updated before reallocation, so the value read back
                    // from offset 8 is the new size; for example, setting 4096 stores 4096 and
                    // requests 8192.
                    m_maxOutputBufferSize = value;
                    (*(int *) tmp1) = value;
                    int * outMOutputBufferUU = (int *)((byte *) inT + 4U);
                    // The old buffer is freed before the new one is requested, so the offset 4
                    // slot briefly holds a freed address until the assignment below.
                    NativeModule.delete((void *) (*outMOutputBufferUU));
                    int * outMOutputBufferUU2 = (int *)((byte *) inT + 4U);
                    uint newExpression;
                    int size = (*(int *) tmp1);
                    // Since value is positive here, the saturating branch cannot be taken and the
                    // request is always exactly twice value.
                    if ((uint)size <= 2147483647U)
                    {
                        newExpression = (uint)size << 1;
                    }
                    else
                    {
                        newExpression = 4294967295U;
                    }
                    
                    (*outMOutputBufferUU2) = (int) NativeModule.@new(newExpression);
                }
            }
        }

        /// <summary>
        /// Calls NativeModule.WrapperStartup with the block, separate from the
        /// NativeModule.SCDDP_Encoder_Startup call made in the constructor.
        /// </summary>
        public unsafe int SCDDP_Encoder_Startup()
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperStartup(m_wrapperU);
            }
            catch 
            {
                // The catch accepts any exception type, so every failure thrown by the native
                // wrapper collapses into the same -1.
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_Shutdown()
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperShutdown(m_wrapperU);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_SetID(System.Guid id)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperSetID(m_wrapperU, id);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Both counts are passed by ref, so the native side can write them; when -1 comes back
        /// they hold whatever was there before or whatever was written before the throw.
        /// </summary>
        public unsafe int SCDDP_Encoder_LicenseStatus(ref short totalLicenses, ref short licensesConsumed)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperLicenseStatus(m_wrapperU, ref totalLicenses, ref licensesConsumed);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_CreateInstance()
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperCreateInstance(m_wrapperU);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Returns 0 whenever the native call completes; only a caught exception changes the
        /// result, to -1.
        /// </summary>
        public unsafe int SCDDP_Encoder_DestroyInstance()
        {
            int @__retval = 0;
            try
            {
                NativeModule.WrapperDestroyInstance(m_wrapperU);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Passes the params variable by ref, so the caller's variable may refer to a different
        /// instance afterwards.
        /// </summary>
        public unsafe int SCDDP_Encoder_SetEncodeParams(ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperSetEncodeParams(m_wrapperU, ref @params);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Like DestroyInstance, this returns 0 on completion and -1 only on a caught exception;
        /// the xml string is passed by ref.
        /// </summary>
        public unsafe int SCDDP_Encoder_SetEncodeParamsXML(ref string xml)
        {
            int @__retval = 0;
            try
            {
                NativeModule.WrapperSetEncodeParamsXML(m_wrapperU, ref xml);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_GetDefaultEncodeParams(ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperGetDefaultEncodeParams(m_wrapperU, ref @params);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_GetEncodeParams(ref FentetiaDigitalPlusEncodeParamsM @params)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperGetEncodeParams(m_wrapperU, ref @params);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Returns 0 when the call completes; any text produced reaches the caller only through the
        /// ref xml argument.
        /// </summary>
        public unsafe int SCDDP_Encoder_GetEncodeParamsXML(ref string xml)
        {
            int @__retval = 0;
            try
            {
                NativeModule.WrapperGetEncodeParamsXML(m_wrapperU, ref xml);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// The buffer encoders come in pairs: the Interleaved forms take one flat array, and the
        /// others take jagged arrays of arrays, as short, byte (24-bit) or float samples; each
        /// forwards the channel count, the sample count and a ref output array.
        /// </summary>
        public unsafe int SCDDP_Encoder_EncodeInterleaved16ToBuffer(short [] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleaved16ToBuffer(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_Encode16ToBuffer(ref short [][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncode16ToBuffer(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeInterleaved24ToBuffer(byte [] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleaved24ToBuffer(m_wrapperU, inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_Encode24ToBuffer(ref byte [][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncode24ToBuffer(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeInterleavedFloatToBuffer(float [] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleavedFloatToBuffer(m_wrapperU, inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeFloatToBuffer(ref float [][] inputBuffer, short numChannelsIn, int numSamplesIn, ref ushort [] outputBuffer)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeFloatToBuffer(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn, ref outputBuffer);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// The done flag is passed by ref for the native side to set; the method itself does not
        /// loop or inspect it.
        /// </summary>
        public unsafe int SCDDP_Encoder_EndBufferEncode(ref ushort [] outputBuffer, ref bool done)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEndBufferEncode(m_wrapperU, ref outputBuffer, ref done);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// The file path is forwarded unchanged; these wrappers keep no state of their own, so any
        /// order required among Initialize, the ToFile encoders and EndFileEncode is left to
        /// NativeModule.
        /// </summary>
        public unsafe int SCDDP_Encoder_InitializeFileEncode(string outputPath)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperInitializeFileEncode(m_wrapperU, outputPath);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeInterleaved16ToFile(short [] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleaved16ToFile(m_wrapperU, inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_Encode16ToFile(ref short [][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncode16ToFile(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeInterleaved24ToFile(byte [] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleaved24ToFile(m_wrapperU, inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_Encode24ToFile(ref byte [][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncode24ToFile(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeInterleavedFloatToFile(float [] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeInterleavedFloatToFile(m_wrapperU, inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EncodeFloatToFile(ref float [][] inputBuffer, short numChannelsIn, int numSamplesIn)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEncodeFloatToFile(m_wrapperU, ref inputBuffer, numChannelsIn, numSamplesIn);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        public unsafe int SCDDP_Encoder_EndFileEncode()
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperEndFileEncode(m_wrapperU);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// parent is forwarded unchanged as a uint along with the block pointer.
        /// </summary>
        public unsafe int SCDDP_Encoder_ShowWindow(uint parent)
        {
            int @__retval = 0;
            try
            {
                @__retval = NativeModule.WrapperShowWindow(m_wrapperU, parent);
            }
            catch 
            {
                @__retval = -1;
            }
            
            return @__retval;
        }

        /// <summary>
        /// Both paths run Destroy: Dispose() with true, the finalizer with false.
        /// </summary>
        protected virtual void Dispose(
            [MarshalAs(UnmanagedType.U1)]
            bool disposing)
        {
            // The disposing flag is not consulted, so managed and finalizer teardown are
            // identical; repeat calls do nothing because Destroy checks m_wrapperU for null.
            Destroy();
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Destroy again once Dispose has already released the
            // block.
            GC.SuppressFinalize(this);
        }
    } // End class IxneMexEncoder
}
