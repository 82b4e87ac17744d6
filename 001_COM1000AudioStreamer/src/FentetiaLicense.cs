/*
 * Asks the encoder library how many licenses exist and how many are in use, through one lazily
 * created shared instance. Callers get the instance from InstanceCreation and then call
 * GetFentetiaLicenseInfo, which starts the encoder, reads both counts, shuts it down and returns
 * them in a small struct.
 */
using System;
using IxneMex;
using System.Runtime.InteropServices;       // to call DLL

namespace COM1000AudioStreamer
{
    //this class will be used to get the fentetia license info and hold
    public sealed class FentetiaLicense
    {
        private FentetiaLicense()
        {
        }

        public struct FentetiaLicenseInfo
        {
            public Int16  totalLicenses; 
            public Int16  licensesConsumed; 
        }

        //creates a double safety and only 1 instance
        private static volatile FentetiaLicense instance;
        private static object syncRoot = new Object();


        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each building one;
        /// volatile makes the stored reference visible across threads.
        /// </summary>
        public static FentetiaLicense InstanceCreation
        {
            get
            {

                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {instance = new FentetiaLicense();}
                    }
                }
                return instance;
            }

        }


        public FentetiaLicenseInfo GetFentetiaLicenseInfo()
        {
            FentetiaLicenseInfo FentetiaLicenseInfoR;

            FentetiaLicenseInfoR.totalLicenses = 0;
            FentetiaLicenseInfoR.licensesConsumed = 0;

            Int16 totalLicenses = 0;
            Int16 licensesConsumed = 0;
             
            // Any exception from startup, status or shutdown is swallowed, so a failure shows as
            // counts of 0 unless the status call had already filled them.
            try
            {
                using (var enc = new IxneMexEncoder())
                {
                    enc.SCDDP_Encoder_Startup();
                    enc.SCDDP_Encoder_LicenseStatus(ref totalLicenses, ref licensesConsumed);
                    enc.SCDDP_Encoder_Shutdown();
                    enc.Dispose();
                }
            }
            catch 
            {
                //return the initial int16 values of 0.
            }
            FentetiaLicenseInfoR.totalLicenses = totalLicenses;
            FentetiaLicenseInfoR.licensesConsumed = licensesConsumed;


            return FentetiaLicenseInfoR;
        }
    }
}
