using System.Management;
using System.Threading;
using Com.HP.App.HPTools.HPDebug;
using System;

namespace Com.HP.App.HPTools
{
    public delegate void PrintJobEventHandler(object sender, ManagementObject e);

    /// <summary>
    /// Polls Win32_PrintJob through WMI on a one-second timer and raises PrintJobChange once per
    /// job found on every poll, not only when a job changes.
    /// </summary>
    public class PrintJobMonitor : IDisposable
    {
        /// <summary>
        /// This event is fired whenever a print job change is detected
        /// </summary>
        public event PrintJobEventHandler PrintJobChange;

        private Thread _tracker;
        private int _lastTimeAccessed = -1;
        private bool _timerInitialized = false;

        private static Timer _timer;
        private static TimerCallback _timerDelegate;
        private int _timerPeriod;
        private ManagementObjectSearcher _printJobSearch;

        private int _delayTime1 = 0;
        private int _delayTime2 = 0;
        private int _delayMinutes = 0;
        private int _delayLength = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintJobMonitor()
        {
            Init();
            UpdateLastTimeAccessed();
            _printJobSearch = new ManagementObjectSearcher("select * from Win32_PrintJob");
            // The three WMI preferences must exist and hold an int, an int and a string; unboxing
            // a missing value throws.
            _delayLength = (int)Preferences.GetValue("WMIDelayLength");
            _delayMinutes = (int)Preferences.GetValue("WMIDelayMinutes");
            string delayTimes = (string)Preferences.GetValue("WMIDelayTimes");
            // WMIDelayTimes holds two hours separated by a comma, e.g. "2,14" gives _delayTime1 =
            // 2 and _delayTime2 = 14; without a comma Substring throws.
            int commaIndex = delayTimes.IndexOf(",");
            _delayTime1 = Convert.ToInt32(delayTimes.Substring(0, commaIndex));
            _delayTime2 = Convert.ToInt32(delayTimes.Substring(commaIndex + 1));
        }

        /// <summary>
        /// Update the last time we accessed the Print Jobs
        /// </summary>
        private void UpdateLastTimeAccessed()
        {
            _lastTimeAccessed = System.Environment.TickCount;
        }

        /// <summary>
        /// Initialize the internal variables
        /// </summary>
        private void Init()
        {
            _timerPeriod = 1000;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void Cleanup()
        {
            // The searcher is rebuilt and the flag cleared so a later StartTracking creates a
            // fresh timer.
            _timer.Dispose();
            _printJobSearch.Dispose();
            _printJobSearch = new ManagementObjectSearcher("select * from Win32_PrintJob");
            _timerInitialized = false;
        }

        /// <summary>
        /// Start the thread if it has not already been started.
        /// </summary>
        public void StartTracking()
        {
            DebugOutput.WriteLine(GetType().Name + ": Starting to track printers...", (int)DebugOutput.Priority.Important);
            // The thread only creates the timer and then ends; polling runs on timer callbacks
            // from the thread pool.
            _tracker = new Thread(new ThreadStart(MonitorMain));
            _tracker.Start();
        }

        /// <summary>
        /// To stop listening on this thread
        /// </summary>
        public void StopListening()
        {
            if (_tracker != null)
            {
                DebugOutput.WriteLine(GetType().Name + ": Stop the tracker thread...", (int)DebugOutput.Priority.Important);
                Cleanup();
                _tracker.Abort();
                _tracker = null; //release the memory associated with the thread
            }
        }

        /// <summary>
        /// Starts the timer that periodically polls the print jobs on the machine.  Each poll raises
        /// the PrintJobChange event for every print job found.
        /// </summary>
        private void MonitorMain()
        {
            if (!_timerInitialized)
            {
                _timerDelegate = new TimerCallback(RetrievePrintJobs);
                _timer = new Timer(_timerDelegate, null, 0, _timerPeriod);
                _timerInitialized = true;
            }
        }

        /// <summary>
        /// Retrieves the print jobs and fires the PrintJobChanged event for each of them.
        /// </summary>
        /// <param name="state"></param>
        private void RetrievePrintJobs(object state)
        {
            UpdateLastTimeAccessed();

            DateTime timeNow = DateTime.Now;
            int hourOfDay = timeNow.Hour;
            int minuteOfDay = timeNow.Minute;

            // Example: WMIDelayMinutes 30, WMIDelayLength 15, hours 2 and 14 skip polls from 2:30
            // to 2:44 and 14:30 to 14:44. The window never runs into the next hour.
            int minutesInside = minuteOfDay - _delayMinutes;

            if ((hourOfDay == _delayTime1 || hourOfDay == _delayTime2) && minutesInside >= 0 && minutesInside < _delayLength)
            {
                //We're in one of the "should not query" periods.
                return;
            }

            try
            {
                //Do WMI query of print jobs.                
                using ( ManagementObjectCollection printJobCollection = _printJobSearch.Get() )
                {
                    foreach ( ManagementObject printJob in printJobCollection )
                    {
                        // Handlers run synchronously on the timer thread, and a poll slower than
                        // one second can overlap the next.
                        if ( PrintJobChange != null )
                        {
                            PrintJobChange( this, printJob );
                        }

                        // Each job is disposed once handlers return, so handlers must not keep it.
                        printJob.Dispose();
                    }
                }
            }
            catch ( Exception exp )
            {
                // Failures are only logged; the next tick tries again.
                DebugOutput.WriteLine( GetType().Name + ":Print job enumeration is failing. {0}", (int)DebugOutput.Priority.Important, exp.Message );
            }

            //If we don't call GC.Collect, the memory will eventually leak.  We call it here, because we expect that enumerating
            //print jobs generates a lot of garbage in the form of ManagementObjects.
            System.GC.Collect();
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

    }
}
