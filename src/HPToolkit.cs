/*
 * Holds two small helpers: PersistedObject, a serializable bag that maps string keys to arbitrary
 * objects through a Hashtable, and LoggerTraceListener, which appends text to one log file in the
 * user's temp folder. Each write opens the file in append mode, writes, flushes and closes it
 * while holding a lock on the listener type, so writes from all instances in the process take
 * turns. A failed write is reported on the console and never thrown to the caller.
 */
using System;
using System.Collections;
using System.IO;

namespace Com.HP.App.HPTools
{
    [Serializable]
    public class PersistedObject
    {
        private Hashtable m_persist;

        public PersistedObject()
        {
            m_persist = new Hashtable();
        }

        /// <summary>
        /// Reading a key that was never set returns null; setting an existing key replaces its
        /// value.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return m_persist[key];
            }
            set
            {
                m_persist[key] = value;
            }
        }
    }

    namespace LogTools
    {
        public class LoggerTraceListener
        {
            private string m_logFilePath;
            /// <summary>
            /// Computed once per process; GetTempPath ends with a directory separator, so plain
            /// concatenation yields a valid file path.
            /// </summary>
            private static readonly string LogFilePath = Path.GetTempPath() + "hpbcommonlibs.log";

            public LoggerTraceListener()
            {
                m_logFilePath = LogFilePath;
            }

            public void Write( string message )
            {
                // Write and WriteLine lock the same type object, so a message from one instance is
                // never split by a write from another.
                lock ( typeof( LoggerTraceListener ) )
                {
                    try
                    {
                        using ( StreamWriter sw = File.AppendText( m_logFilePath ) )
                        {
                            //  Write the message to the log file
                            sw.Write( message );
                            sw.Flush();
                        }
                    }
                    catch ( Exception exp )
                    {
                        //  we don't want logging exception to crash the main app.
                        Console.WriteLine( "Could not write to log file!!! Exception: " + exp.Message );
                    }
                }
            }

            public void WriteLine( string message )
            {
                lock ( typeof( LoggerTraceListener ) )
                {
                    try
                    {
                        using ( StreamWriter sw = File.AppendText( m_logFilePath ) )
                        {
                            //  Write the message to the log file
                            sw.WriteLine( message );
                            sw.Flush();
                        }
                    }
                    catch ( Exception exp )
                    {
                        //  we don't want logging exception to crash the main app.
                        Console.WriteLine( "Could not write to log file!!! Exception: " + exp.Message );
                    }
                }
            }

            public string LogPath
            {
                get
                {
                    return m_logFilePath;
                }
            }
        }
    }

}
