/*
 * Runs PrintJobMonitor against a temp spool folder named by PRINT_SPOOL_DIR. The System.Management
 * searcher reads that folder as one print job per file, with Document as the file name and Size as
 * its length in bytes. The constructor writes files of 5 and 1 bytes, so a poll should report
 * "report.pdf:5" and "letter.txt:1". Dispose clears the variable, so later tests see no jobs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Threading;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class PrintJobMonitorTests : IDisposable
    {
        private readonly string m_spool = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly List<string> m_documents = new List<string>();

        public PrintJobMonitorTests()
        {
            TestRoot.LoadPreferences();
            Directory.CreateDirectory(m_spool);
            File.WriteAllText(Path.Combine(m_spool, "report.pdf"), "12345");
            File.WriteAllText(Path.Combine(m_spool, "letter.txt"), "1");
            Environment.SetEnvironmentVariable("PRINT_SPOOL_DIR", m_spool);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRINT_SPOOL_DIR", null);
            Directory.Delete(m_spool, true);
        }

        /// <summary>
        /// Sets the three delay preferences, builds the monitor and starts it. The handler records
        /// each job as "name:size" and locks the list, because it may run on another thread.
        /// </summary>
        private PrintJobMonitor StartMonitor(string delayTimes, int delayMinutes, int delayLength)
        {
            Preferences.SetElement("WMIDelayTimes", delayTimes);
            Preferences.SetElement("WMIDelayMinutes", delayMinutes);
            Preferences.SetElement("WMIDelayLength", delayLength);
            PrintJobMonitor monitor = new PrintJobMonitor();
            monitor.PrintJobChange += delegate(object sender, ManagementObject job)
            {
                lock (m_documents)
                {
                    m_documents.Add(job["Document"] + ":" + job["Size"]);
                }
            };
            monitor.StartTracking();
            return monitor;
        }

        private int DocumentCount
        {
            get
            {
                lock (m_documents)
                {
                    return m_documents.Count;
                }
            }
        }

        [Fact]
        public void RaisesPrintJobChangeForEachSpooledJobUntilStopped()
        {
            PrintJobMonitor monitor = StartMonitor("3,15", 0, 0);
            // Waits up to 50 × 100 ms for both jobs to be reported.
            for (int i = 0; i < 50 && DocumentCount < 2; i++)
            {
                Thread.Sleep(100);
            }
            monitor.StopListening();
            // After stopping, the test waits 200 ms for any poll already running, clears the list,
            // and expects nothing new for 1.5 s.
            Thread.Sleep(200);
            lock (m_documents)
            {
                Assert.Contains("report.pdf:5", m_documents);
                Assert.Contains("letter.txt:1", m_documents);
                m_documents.Clear();
            }
            Thread.Sleep(1500);
            Assert.Equal(0, DocumentCount);

            // A monitor that was stopped is expected to report jobs again once StartTracking is
            // called a second time.
            monitor.StartTracking();
            for (int i = 0; i < 50 && DocumentCount < 2; i++)
            {
                Thread.Sleep(100);
            }
            monitor.StopListening();
            Assert.Equal(2, DocumentCount);
        }

        [Fact]
        public void RaisesNothingInsideAQuietPeriod()
        {
            int hour = DateTime.Now.Hour;
            // The quiet window runs from this hour to the next, wrapping with % 24, so hour 23
            // gives "23,0". No job is expected within 2.5 s.
            PrintJobMonitor monitor = StartMonitor(hour + "," + (hour + 1) % 24, 0, 60);
            Thread.Sleep(2500);
            monitor.StopListening();
            Assert.Equal(0, DocumentCount);
        }
    }
}
