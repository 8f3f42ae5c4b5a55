// Stand-in for Windows Management Instrumentation (System.Management), for running
// under Mono, whose own System.Management cannot query. It holds only the members that
// PrintJobMonitor and its event's receivers use, and answers Win32_PrintJob from a
// spool folder as the Windows spooler keeps one: each file in the folder named by the
// environment variable PRINT_SPOOL_DIR is one print job. No folder, no jobs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// Runs a WMI query: "select * from Win32_PrintJob".
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private string m_className;

        public ManagementObjectSearcher(string query)
        {
            string[] words = query.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, word => word.Equals("from", StringComparison.OrdinalIgnoreCase));
            if (from < 0 || from + 1 >= words.Length)
            {
                throw new ArgumentException("Not a WMI query: " + query, "query");
            }
            m_className = words[from + 1];
        }

        /// <summary>
        /// One Win32_PrintJob object for each file in the spool folder, with the
        /// properties Document (the file's name) and Size (its length in bytes).
        /// </summary>
        public ManagementObjectCollection Get()
        {
            if (!m_className.Equals("Win32_PrintJob", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("This stand-in answers Win32_PrintJob only, not " + m_className);
            }
            List<ManagementObject> jobs = new List<ManagementObject>();
            string spool = Environment.GetEnvironmentVariable("PRINT_SPOOL_DIR");
            if (!string.IsNullOrEmpty(spool) && Directory.Exists(spool))
            {
                foreach (FileInfo file in new DirectoryInfo(spool).GetFiles())
                {
                    Dictionary<string, object> properties = new Dictionary<string, object>();
                    properties["Document"] = file.Name;
                    properties["Size"] = (uint)file.Length;
                    jobs.Add(new ManagementObject(properties));
                }
            }
            return new ManagementObjectCollection(jobs);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The objects a query found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One WMI object, whose properties are read by name.
    /// </summary>
    public class ManagementObject : IDisposable
    {
        private Dictionary<string, object> m_properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            m_properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                return m_properties[propertyName];
            }
        }

        public void Dispose()
        {
        }
    }
}
