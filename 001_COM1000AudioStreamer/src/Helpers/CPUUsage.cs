using System.Diagnostics;
using System.Threading;
using Microsoft.VisualBasic.Devices;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Reads the PC load for the gauges on the Monitor: total processor time through the
    /// "Processor" performance counter and physical memory through ComputerInfo. Neither needs WMI.
    /// </summary>
    public class CPUUsage
    {
        /// <summary>
        /// One reading of the PC load.
        /// </summary>
        public class CPU
        {
            /// <summary>percent of processor time over all cores, 0 - 100</summary>
            public float overall;
            public ulong PhysicalAvailableMemoryInMiB;
            public ulong TotalMemoryInMiB;
        }

        /// <summary>
        /// Takes a reading. The processor time is averaged over one second, so this blocks the
        /// calling (worker) thread for that long.
        /// </summary>
        public static CPU getCPUCounter()
        {
            CPU cpu = new CPU();

            using (PerformanceCounter counter = new PerformanceCounter("Processor", "% Processor Time", "_Total"))
            {
                // The first value of a rate counter is always 0; the second is the load since the first.
                counter.NextValue();
                Thread.Sleep(1000);
                cpu.overall = counter.NextValue();
            }

            ComputerInfo info = new ComputerInfo();
            cpu.PhysicalAvailableMemoryInMiB = info.AvailablePhysicalMemory / (1024 * 1024);
            cpu.TotalMemoryInMiB = info.TotalPhysicalMemory / (1024 * 1024);

            return cpu;
        }
    }
}
