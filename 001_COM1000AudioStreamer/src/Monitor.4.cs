/*
 * Samples CPU and memory load, shows it on two gauges and throttles tuner streams when CPU stays
 * high. The sample comes from three places: a WMI query in loadPCInfo, the CPUUsage helper called
 * directly in SetPCLoadInfo, or the same helper run on a BackgroundWorker whose completion handler
 * does the same work. All three paths share the fields CPUThreshholdReached, CPUOverLimit,
 * CPUThresholdUnder and CPUUnderLimit, so readings from any of them advance one shared over-limit
 * or under-limit timer. The file also keeps a capped in-memory log mirrored into textBox_log, and
 * looks up performance-counter instance names. It also reads and writes registry values, retunes a
 * tuner over a web service, and asks the COM1000 to rediscover tuners.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Net.NetworkInformation;
using System.ServiceModel;
using Microsoft.Win32;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Management;
using COM1000AudioStreamer.Helpers;

namespace COM1000AudioStreamer
{
	public partial class Monitor : Form
	{
		/// <summary>
		/// Reads the "_Total" processor row and the operating-system memory figures over WMI from
		/// the fixed scope below, updates both gauges, then runs the shed-or-restore throttling on
		/// the CPU value.
		/// </summary>
		private void loadPCInfo()
		{
			int usage = 0;

			using (ManagementObjectSearcher searchProcessor = new ManagementObjectSearcher("Select * from Win32_PerfFormattedData_PerfOS_Processor"))
			{
				searchProcessor.Scope = new ManagementScope(@"\\monitor-pc.example\root\cimv2");

				var processors = searchProcessor.Get().Cast<ManagementObject>().Select(mo => new { Name = mo["Name"], Usage = mo["PercentProcessorTime"]}).ToList();

				var queryAllProcessors = from x in processors
					where x.Name.ToString() == "_Total"
					select x.Usage;

				// If no "_Total" row exists, SingleOrDefault yields null, and
				// Convert.ToInt16(null) is 0, so the method returns through the else branch below.
				var totalUsage = queryAllProcessors.SingleOrDefault();

				// A zero or missing reading returns before the memory query and before any
				// throttling, so the timer fields are left untouched.
				if(Convert.ToInt16(totalUsage) > 0 )
				{
					label_overallpercent.Text = totalUsage.ToString() + "%";
					progressBar_overall.Value = (int)Convert.ToInt16(totalUsage);
					usage = Convert.ToInt16(totalUsage);
				}
				else
				{
					return;
				}

				ManagementObjectSearcher searchOS = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
				searchOS.Scope = searchProcessor.Scope;

				var lst = searchOS.Get().Cast<ManagementObject>().Select(mo => new { Name = mo["Name"], Usage = mo["TotalVisibleMemorySize"]}).ToList();
				var lst1 = searchOS.Get().Cast<ManagementObject>().Select(mo => new { Name = mo["Name"], Usage = mo["FreePhysicalMemory"] }).ToList();

				// Win32_OperatingSystem's Name starts with the product name and contains "Windows"
				// after position 0, which is why the test uses > 0 rather than >= 0.
				queryAllProcessors = from x in lst
											where x.Name.ToString().IndexOf("Windows") > 0
											select x.Usage;
				var totalMembyes = queryAllProcessors.SingleOrDefault();

				queryAllProcessors = from x in lst1
											where x.Name.ToString().IndexOf("Windows") > 0
											select x.Usage;

				var totalFreeMemAvailable = queryAllProcessors.SingleOrDefault();

				// Free divided by total times 100. For example, 4,000,000 KB free of 16,000,000 KB
				// gives 25, and the next line turns that into 75, which is the percentage shown on
				// progressBar_CAS.
				var memUtilized = ((Convert.ToDecimal(totalFreeMemAvailable) / Convert.ToDecimal(totalMembyes)) * 100);
				var memFree = 100 - memUtilized;

				label_CASpercent.Text = Convert.ToInt32(memFree).ToString() + "%";
				progressBar_CAS.Value = Convert.ToInt32(memFree);

				searchProcessor.Dispose();
				searchOS.Dispose();

				searchOS = null;
				processors = null;
				queryAllProcessors = null;
				lst = null;
				lst1 = null;
			}

			// Without tuners there is nothing to throttle, so only the gauges are updated.
			if(tunelist == null || tunelist.Tuners.Count() == 0)
			{
				return;
			}

			// Any reading above the limit cancels a running under-limit timer, and any reading at
			// or below it cancels the over-limit timer, so a timer only fires after an unbroken
			// run of readings on one side.
			if (usage > Convert.ToInt16(Properties.Settings.Default.MaxCPUUsage))
			{
				CPUThresholdUnder = false;

				if (!CPUThreshholdReached)
				{
					CPUOverLimit = DateTime.Now;
					CPUThreshholdReached = true;
					progressBar_overall.ForeColor = System.Drawing.Color.Red;
				}
				else
				{
					// The first reading over the limit only stamps the time. A later one acts once
					// the elapsed time exceeds CPULimitTime seconds.
					TimeSpan ts = DateTime.Now - CPUOverLimit;

					// For example, with CPULimitTime 30, a first high reading at t=0 stamps the
					// time. A high reading at t=31 sheds one stream and clears the flag, so the
					// next high reading restarts the wait and a second stream is shed only after
					// another 30 seconds.
					if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
					{
						bool found = false;

						// Scans from the last tuner back to the first and stops the first running
						// stream found (VLCPID > 0), trying Low, then Medium, then High priority,
						// so at most one stream stops per expiry.
						for (int i = tunelist.Tuners.Count(); i-- > 0; )
						{
							if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Low)
							{
								StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
								// Marks the tuner so the restore branch below can pick it up again
								// once CPU falls.
								tunelist.Tuners[i].StoppedByThrottling = true;
								found = true;
								break;
							}
						}

						if (!found)
						{
							for (int i = tunelist.Tuners.Count(); i-- > 0; )
							{
								if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Medium)
								{
									StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
									tunelist.Tuners[i].StoppedByThrottling = true;
									found = true;
									break;
								}
							}
						}

						if (!found)
						{
							for (int i = tunelist.Tuners.Count(); i-- > 0; )
							{
								if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.High)
								{
									StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
									tunelist.Tuners[i].StoppedByThrottling = true;
									break;
								}
							}
						}
						// Resetting the flag makes the next over-limit reading start a fresh wait,
						// rather than shedding on every following reading.
						CPUThreshholdReached = false;
						progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");
					}
				}
			}
			else
			{
				//Too Low! - Bring back on line!
				CPUThreshholdReached = false;
				progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");

				if (!CPUThresholdUnder)
				{
					CPUUnderLimit = DateTime.Now;
					CPUThresholdUnder = true;
				}
				else
				{
					// Same wait as above, measured from the first reading at or below the limit.
					TimeSpan ts = DateTime.Now - CPUUnderLimit;

					if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
					{
						bool found = false;

						// Scans forward from the first tuner and clears StoppedByThrottling on one
						// enabled, stopped (VLCPID == 0) tuner, trying High, then Medium, then Low
						// priority. Nothing here starts the stream; only the flag changes.
						for (int i = 0; i < tunelist.Tuners.Count(); i++)
						{
							if (tunelist.Tuners[i].Priority == TunerList.Priority.High && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
							{
								tunelist.Tuners[i].StoppedByThrottling = false;
								found = true;
								break;
							}
						}

						if (!found)
						{
							for (int i = 0; i < tunelist.Tuners.Count(); i++)
							{
								if (tunelist.Tuners[i].Priority == TunerList.Priority.Medium && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
								{
									tunelist.Tuners[i].StoppedByThrottling = false;
									found = true;
									break;
								}
							}
						}

						if (!found)
						{
							for (int i = 0; i < tunelist.Tuners.Count(); i++)
							{
								if (tunelist.Tuners[i].Priority == TunerList.Priority.Low && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
								{
									tunelist.Tuners[i].StoppedByThrottling = false;
									break;
								}
							}
						}
						// Clearing the flag restarts the wait, so tuners are released one per
						// CPULimitTime interval.
						CPUThresholdUnder = false;
					}
				}
			}
		}

		/// <summary>
		/// Same throttling as loadPCInfo, fed by CPUUsage. Any exception,
		/// including a gauge value out of range, is swallowed, leaving the state for the next call.
		/// </summary>
		private void SetPCLoadInfo()
		{
			try
			{
				CPUUsage.CPU cpu = CPUUsage.getCPUCounter();

				// cpu.overall is narrowed to a 16-bit integer before use. A value outside the
				// progress bar's range throws when the gauge is assigned, and the catch below
				// drops the whole update.
				int usage = Convert.ToInt16(cpu.overall);

				// Available divided by total times 100. For example, 2048 MiB available of 8192
				// MiB gives 25, so the gauge shows 75%.
				var memUtilized = ((decimal)cpu.PhysicalAvailableMemoryInMiB / (decimal)cpu.TotalMemoryInMiB) * 100;
				var memFree = 100 - memUtilized;

				label_overallpercent.Text = usage.ToString() + "%";
				label_CASpercent.Text = Convert.ToInt32(memFree).ToString() + "%";
				progressBar_overall.Value = usage;
				progressBar_CAS.Value = Convert.ToInt32(memFree);

				if (usage > Convert.ToInt16(Properties.Settings.Default.MaxCPUUsage))
				{
					CPUThresholdUnder = false;

					if (!CPUThreshholdReached)
					{
						CPUOverLimit = DateTime.Now;
						CPUThreshholdReached = true;
						progressBar_overall.ForeColor = System.Drawing.Color.Red;
					}
					else
					{
						TimeSpan ts = DateTime.Now - CPUOverLimit;

						if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
						{
							bool found = false;

							// Backward scan, Low before Medium before High, stopping one running
							// stream per expiry, as in loadPCInfo.
							for (int i = tunelist.Tuners.Count(); i-- > 0; )
							{
								if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Low)
								{
									StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
									tunelist.Tuners[i].StoppedByThrottling = true;
									found = true;
									break;
								}
							}

							if (!found)
							{
								for (int i = tunelist.Tuners.Count(); i-- > 0; )
								{
									if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Medium)
									{
										StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
										tunelist.Tuners[i].StoppedByThrottling = true;
										found = true;
										break;
									}
								}
							}

							if (!found)
							{
								for (int i = tunelist.Tuners.Count(); i-- > 0; )
								{
									if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.High)
									{
										StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
										tunelist.Tuners[i].StoppedByThrottling = true;
										break;
									}
								}
							}
							CPUThreshholdReached = false;
							progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");
						}
					}
				}
				else
				{
					//Too Low! - Bring back on line!
					CPUThreshholdReached = false;
					progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");

					if (!CPUThresholdUnder)
					{
						CPUUnderLimit = DateTime.Now;
						CPUThresholdUnder = true;
					}
					else
					{
						TimeSpan ts = DateTime.Now - CPUUnderLimit;

						if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
						{
							bool found = false;

							// Forward scan, High before Medium before Low, clearing the throttled
							// flag on one enabled, stopped tuner.
							for (int i = 0; i < tunelist.Tuners.Count(); i++)
							{
								if (tunelist.Tuners[i].Priority == TunerList.Priority.High && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
								{
									tunelist.Tuners[i].StoppedByThrottling = false;
									found = true;
									break;
								}
							}

							if (!found)
							{
								for (int i = 0; i < tunelist.Tuners.Count(); i++)
								{
									if (tunelist.Tuners[i].Priority == TunerList.Priority.Medium && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
									{
										tunelist.Tuners[i].StoppedByThrottling = false;
										found = true;
										break;
									}
								}
							}

							if (!found)
							{
								for (int i = 0; i < tunelist.Tuners.Count(); i++)
								{
									if (tunelist.Tuners[i].Priority == TunerList.Priority.Low && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
									{
										tunelist.Tuners[i].StoppedByThrottling = false;
										break;
									}
								}
							}
							CPUThresholdUnder = false;
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Runs on the worker's thread and only takes the sample, handing it to the completion
		/// handler through e.Result so that no control is touched off the UI thread.
		/// </summary>
		private void backgroundWorkerCPU_DoWork(object sender, DoWorkEventArgs e)
		{
			CPUUsage.CPU cpu;
			cpu = CPUUsage.getCPUCounter();
			e.Result = cpu;
		}

		/// <summary>
		/// Applies the sample on the thread that raises RunWorkerCompleted, with the same gauge
		/// update and throttling as SetPCLoadInfo. When the worker reported an error, nothing
		/// changes and the timer state carries over.
		/// </summary>
		private void backgroundWorkerCPU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				try
				{
					// Reading e.Result or converting the values can throw; the catch below
					// swallows it and leaves the timer fields as they were.
					CPUUsage.CPU cpu = (CPUUsage.CPU)e.Result;
					int usage = Convert.ToInt16(cpu.overall);

					var memUtilized = ((decimal)cpu.PhysicalAvailableMemoryInMiB / (decimal)cpu.TotalMemoryInMiB) * 100;
					var memFree = 100 - memUtilized;

					label_overallpercent.Text = usage.ToString() + "%";
					label_CASpercent.Text = Convert.ToInt32(memFree).ToString() + "%";
					progressBar_overall.Value = usage;
					progressBar_CAS.Value = Convert.ToInt32(memFree);

					if (usage > Convert.ToInt16(Properties.Settings.Default.MaxCPUUsage))
					{
						CPUThresholdUnder = false;

						if (!CPUThreshholdReached)
						{
							CPUOverLimit = DateTime.Now;
							CPUThreshholdReached = true;
							progressBar_overall.ForeColor = System.Drawing.Color.Red;
						}
						else
						{
							TimeSpan ts = DateTime.Now - CPUOverLimit;

							if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
							{
								bool found = false;

								// Backward scan, Low before Medium before High, stopping one
								// running stream per expiry.
								for (int i = tunelist.Tuners.Count(); i-- > 0; )
								{
									if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Low)
									{
										StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
										tunelist.Tuners[i].StoppedByThrottling = true;
										found = true;
										break;
									}
								}

								if (!found)
								{
									for (int i = tunelist.Tuners.Count(); i-- > 0; )
									{
										if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.Medium)
										{
											StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
											tunelist.Tuners[i].StoppedByThrottling = true;
											found = true;
											break;
										}
									}
								}

								if (!found)
								{
									for (int i = tunelist.Tuners.Count(); i-- > 0; )
									{
										if (tunelist.Tuners[i].VLCPID > 0 && tunelist.Tuners[i].Priority == TunerList.Priority.High)
										{
											StopVLCProcess(tunelist.Tuners[i], "CPU limit exceeded");
											tunelist.Tuners[i].StoppedByThrottling = true;
											break;
										}
									}
								}
								CPUThreshholdReached = false;
								progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");
							}
						}
					}
					else
					{
						//Too Low! - Bring back on line!
						CPUThreshholdReached = false;
						progressBar_overall.ForeColor = System.Drawing.Color.FromName("Highlight");

						if (!CPUThresholdUnder)
						{
							CPUUnderLimit = DateTime.Now;
							CPUThresholdUnder = true;
						}
						else
						{
							TimeSpan ts = DateTime.Now - CPUUnderLimit;

							if (ts.TotalSeconds > Convert.ToInt16(Properties.Settings.Default.CPULimitTime))
							{
								bool found = false;

								// Forward scan, High before Medium before Low, clearing the
								// throttled flag on one enabled, stopped tuner.
								for (int i = 0; i < tunelist.Tuners.Count(); i++)
								{
									if (tunelist.Tuners[i].Priority == TunerList.Priority.High && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
									{
										tunelist.Tuners[i].StoppedByThrottling = false;
										found = true;
										break;
									}
								}

								if (!found)
								{
									for (int i = 0; i < tunelist.Tuners.Count(); i++)
									{
										if (tunelist.Tuners[i].Priority == TunerList.Priority.Medium && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
										{
											tunelist.Tuners[i].StoppedByThrottling = false;
											found = true;
											break;
										}
									}
								}

								if (!found)
								{
									for (int i = 0; i < tunelist.Tuners.Count(); i++)
									{
										if (tunelist.Tuners[i].Priority == TunerList.Priority.Low && tunelist.Tuners[i].VLCPID == 0 && tunelist.Tuners[i].Enabled && tunelist.Tuners[i].StoppedByThrottling)
										{
											tunelist.Tuners[i].StoppedByThrottling = false;
											break;
										}
									}
								}
								CPUThresholdUnder = false;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Looks up the running process to get its name. Process.GetProcessById throws
		/// ArgumentException when no process has that pid.
		/// </summary>
		private string GetPerformanceCounterProcessName(int pid)
		{
			Process p = Process.GetProcessById(pid);
			return GetPerformanceCounterProcessName(pid, p.ProcessName);
		}

		/// <summary>
		/// Finds the performance-counter instance name for a pid when several processes share a
		/// name. Instances are probed as name#1, name#2 and so on, comparing each "ID Process"
		/// value with the pid. Only the error for an instance that does not exist is swallowed,
		/// and then the plain process name is returned. The plain name itself is never probed, only
		/// used as that fallback.
		/// </summary>
		private string GetPerformanceCounterProcessName(int pid, string processName)
		{
			int num = 1;
			string str = processName;
			string str1 = string.Concat(processName, "#", num);
			// Opened read-only. On the "Process" category, "ID Process" returns the pid owning
			// that instance, so comparing NextValue with pid identifies the instance. For example,
			// for pid 4321 named "vlc", vlc#1 is checked, then vlc#2, and so on until one matches.
			PerformanceCounter performanceCounter = new PerformanceCounter("Process", "ID Process", str1, true);
			try
			{
				while (true)
				{
					if (pid != (int)performanceCounter.NextValue())
					{
						// Each counter that does not match is disposed before the next is created;
						// the finally block disposes the last one.
						performanceCounter.Dispose();
						num++;
						str1 = string.Concat(processName, "#", num);
						performanceCounter = new PerformanceCounter("Process", "ID Process", str1, true);
					}
					else
					{
						str = str1;
						break;
					}
				}
			}
			catch (SystemException systemException)
			{
				// A missing instance throws InvalidOperationException, whatever the language of
				// its message.
				if (!(systemException is InvalidOperationException))
				{
					throw;
				}
			}
			finally
			{
				performanceCounter.Dispose();
			}
			return str;
		}

		/// <summary>
		/// Opens the sub key under HKEY_CURRENT_USER and, when it or its InstallDate child is
		/// missing, writes "Date" through Write and returns. Otherwise it reads the value named by
		/// KeyName upper-cased, passes it to Renamer.AESDecrypt and parses the result as a date.
		/// Any failure in that step is swallowed.
		/// </summary>
		public void Read(string KeyName)
		{
			RegistryKey ourKey = Registry.CurrentUser.OpenSubKey(@"EvmeZa");
			if (ourKey == null)
			{
				Write("Date", DateTime.Now);
				return;
			}

			RegistryKey installKey = ourKey.OpenSubKey(@"InstallDate");
			if (installKey == null)
			{
				Write("Date", DateTime.Now);
				return;
			}

			try
			{
				// Upper-casing matches Write, which stores names upper-cased, so "Date" and "DATE"
				// reach the same value.
				string output = (string)installKey.GetValue(KeyName.ToUpper());
				DateTime newDate = DateTime.Parse(Renamer.AESDecrypt(output));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// CreateSubKey opens the key or creates it, so this works on first run. The stored string
		/// is DateTime.Now passed through Renamer.AESEncrypt under the upper-cased name. It returns
		/// false on any exception, such as a registry access failure.
		/// </summary>
		public bool Write(string KeyName, System.DateTime Value)
		{
			try
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"EvmeZa");
				RegistryKey installKey = rk.CreateSubKey(@"InstallDate");

				installKey.SetValue(KeyName.ToUpper(), Renamer.AESEncrypt(DateTime.Now.ToString()));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Each entry begins with a newline and the local timestamp. The whole joined log, not just
		/// the new entry, is then written into the textbox.
		/// </summary>
		public void WriteToTextboxLog(string msg)
		{
			AppendText(AppendToFifo(Environment.NewLine + DateTime.Now + ": " + msg));			
		}

		/// <summary>
		/// Assigning Text resets the caret, so it is moved back to the end after every rewrite to
		/// keep the newest entry in view.
		/// </summary>
		private void textBox_log_TextChanged(object sender, EventArgs e)
		{
			try
			{
				//position the cursor so its always visible as new text is added.
				textBox_log.SelectionStart = textBox_log.Text.Length;
				//scroll it automatically
				textBox_log.ScrollToCaret();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Caps the history and returns it joined. An entry is removed only when the count is above
		/// 5000 before adding, so the list peaks at 5001 entries: at 5000 nothing is removed and
		/// the add makes 5001, and from then on each add first drops the oldest.
		/// </summary>
		private string AppendToFifo(string s)
		{
			// Worker threads log too, so the list is changed under a lock.
			lock (fifo)
			{
				if (fifo.Count() > 5000)
					fifo.RemoveAt(0);
				fifo.Add(s);
				return String.Join("", fifo);
			}
		}

		/// <summary>
		/// Marshals to the UI thread with a blocking Invoke when called from another thread. The
		/// fifo lock has already been released by then, so a waiting worker does not hold it while
		/// the UI thread works.
		/// </summary>
		private void AppendText(string text)
		{
			if (textBox_log.InvokeRequired)
			{
				SetTextCallback d = new SetTextCallback(AppendText);
				this.Invoke(d, new object[] { text });
			}
			else
			{
				textBox_log.Text = text;
			}
		}

		/// <summary>
		/// Sends the tuner discovery command to the configured COM1000 address on a pool thread, so
		/// the form is not blocked while it waits.
		/// </summary>
		private void SendDiscoverPageCommand()
		{
			if (tunelist == null)
			{
				return;
			}
			if (tunelist.Tuners.Count() < 0)
			{
				return;
			}

			XMLManagement xmlM = new XMLManagement();

			Task.Factory.StartNew(() =>
			{
				try
				{
					// Logging is wrapped separately so that a failure to log cannot stop the
					// discovery command from being sent.
					try
					{
						WriteToTextboxLog("Sending MDNS refresh");
					} catch { }
					
					xmlM.SendTunerDiscoverCommand(Properties.Settings.Default.COM1000IPAddress);
				}
				catch
				{
					xmlM = null;
				}
			})
			  .ContinueWith(task =>
			  {
				  // The continuation runs after the task whether it succeeded or not, and logs the
				  // task's exception when it is faulted.
				  xmlM = null;

				  if (task.IsFaulted)
				  {
					  try
					  {
						  WriteToTextboxLog(task.Exception.ToString());
					  } catch { }
				  }
			  });
		}

		/// <summary>
		/// Only tuners whose port parses above 9000 are retuned. UInt32.Parse throws on a port,
		/// index or channel that is not a number, and nothing in this method catches it.
		/// </summary>
		private void Retune(Tuner tuner)
		{
			if (tuner.ChannelNumber == null)
			{
				return;
			}

			if (UInt32.Parse(tuner.Port) > 9000)
			{
				COM1000AudioStreamer.COM24ws.MinerexBridgeControlPortTypeClient client = new COM1000AudioStreamer.COM24ws.MinerexBridgeControlPortTypeClient();
				// The card's control service is reached over HTTP on port 8080 at the tuner's
				// CardIp.
				System.ServiceModel.EndpointAddress axx = new System.ServiceModel.EndpointAddress("http://" + tuner.CardIp + ":8080");
				client.Endpoint.Address = axx;

				COM1000AudioStreamer.COM24ws.ChannelSearchType searchType = new COM1000AudioStreamer.COM24ws.ChannelSearchType();
				COM1000AudioStreamer.COM24ws.ChannelConfigType tuneConfig = new COM1000AudioStreamer.COM24ws.ChannelConfigType();

				// The search is by channel number, with the minor number fixed at 65535. The
				// object id it returns through cco1 is what Channel_Tune needs.
				searchType.Major_Number = UInt32.Parse(tuner.ChannelNumber);
				searchType.Minor_Number = 65535;
				searchType.Search_Type = COM1000AudioStreamer.COM24ws.SearchTypeEnum.Number;

				UInt32 cco1;
				COM1000AudioStreamer.COM24ws.CommandStatusType result = client.Channel_Search(out cco1, searchType);

				tuneConfig.Channel_Object_ID = cco1;

				//Redirect channel
				tuneConfig.IP_Address = tuner.VLCIPout;
				// Index is one-based and the service's tuner number is zero-based, so index "1"
				// becomes tuner 0.
				tuneConfig.Tuner_Number = UInt32.Parse(tuner.Index) - 1;
				tuneConfig.Port_Number = UInt32.Parse(tuner.VLCPortout);

				result = client.Channel_Tune(tuneConfig);

				// If redirecting the output to VLCIPout:VLCPortout fails, the tuner is tuned again
				// to its own Ip and Port.
				if (result.Status == COM1000AudioStreamer.COM24ws.StatusEnum.Failure)
				{
					//Relock tuner back
					tuneConfig.IP_Address = tuner.Ip;
					tuneConfig.Tuner_Number = UInt32.Parse(tuner.Index) - 1;
					tuneConfig.Port_Number = UInt32.Parse(tuner.Port);

					result = client.Channel_Tune(tuneConfig);
				}
				client.Close();
			}
		}

		/// <summary>
		/// Sets DontShowUI, ForceQueue and Consent\DefaultConsent to 1 under Windows Error
		/// Reporting, first in the 64-bit view of HKEY_LOCAL_MACHINE and then in HKEY_CURRENT_USER.
		/// Each value is in its own try, so one failure does not skip the rest.
		/// </summary>
		private void SetRegistryValues()
		{
			RegistryKey view;
			RegistryKey wer;

			view = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			wer = view.OpenSubKey(@"SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting");
			if (wer != null)
			{
				try
				{
					// A value that does not exist comes back null and the int cast throws, so the
					// value is left missing rather than created.
					int DontShowUIValue = (int)wer.GetValue("DontShowUI");
					if (DontShowUIValue != 1)
						Registry.SetValue(wer.Name, "DontShowUI", 1);
				}
				catch (Exception ex)
				{
				}

				try
				{
					int ForceQueueValue = (int)wer.GetValue("ForceQueue");
					if (ForceQueueValue != 1)
						Registry.SetValue(wer.Name, "ForceQueue", 1);
				}
				catch (Exception ex)
				{
				}

				try
				{
					// DefaultConsent is changed only if the Consent key already lists it. A
					// missing Consent key throws and is swallowed.
					if ((from x in wer.OpenSubKey("Consent").GetValueNames() where x == "DefaultConsent" select x).Count() > 0)
					{
						int DefaultConsentValue = (int)wer.OpenSubKey("Consent").GetValue("DefaultConsent");
						if (DefaultConsentValue != 1)
							Registry.SetValue(wer.Name + @"\Consent", "DefaultConsent", 1);
					}
				}
				catch (Exception ex)
				{
				}
			}

			// Repeats the three updates for the current user's key.
			view = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
			wer = view.OpenSubKey(@"SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting");
			if (wer != null)
			{
				try
				{
					int DontShowUIValue = (int)wer.GetValue("DontShowUI");
					if (DontShowUIValue != 1)
						Registry.SetValue(wer.Name, "DontShowUI", 1);
				}
				catch (Exception ex)
				{
				}

				try
				{
					int ForceQueueValue = (int)wer.GetValue("ForceQueue");
					if (ForceQueueValue != 1)
						Registry.SetValue(wer.Name, "ForceQueue", 1);
				}
				catch (Exception ex)
				{
				}

				try
				{
					if ((from x in wer.OpenSubKey("Consent").GetValueNames() where x == "DefaultConsent" select x).Count() > 0)
					{
						int DefaultConsentValue = (int)wer.OpenSubKey("Consent").GetValue("DefaultConsent");
						if (DefaultConsentValue != 1)
							Registry.SetValue(wer.Name + @"\Consent", "DefaultConsent", 1);
					}
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Opens the LocalIPAddress form without blocking this one.
		/// </summary>
		private void button_GetIPAddress_Click(object sender, EventArgs e)
		{
			LocalIPAddress local = new LocalIPAddress();
			local.BringToFront();
			local.Show();
		}

		private void pictureBox_checkall_Click(object sender, EventArgs e)
		{
			// Enables every tuner whose grid row is editable, in a task on the UI thread, which
			// owns the grid. Read-only rows keep their state.
			Task.Factory.StartNew(() =>
			{
				foreach (var tuner in tunelist.Tuners)
				{
					if (dataGridView1.Rows[getTunerIndexValue(tuner, tunelist)].ReadOnly == false)
					{
						tuner.Enabled = true;
					}
				}
			}, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
			  .ContinueWith(task =>
			  {
				  try
				  {
					  dataGridView1.Invoke((Action)(() => dataGridView1.SuspendLayout()));
					  dataGridView1.Invoke((Action)(() => dataGridView1.Refresh()));
					  dataGridView1.Invoke((Action)(() => dataGridView1.Update()));
					  dataGridView1.Invoke((Action)(() => dataGridView1.ResumeLayout()));
					  Application.DoEvents();
				  }
				  catch (Exception ex)
				  {
					  Console.WriteLine(ex.StackTrace);
				  }
			  });
		}
	}
}
