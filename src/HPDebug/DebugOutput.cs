using System;
using System.Collections;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPTools.HPDebug
{
    /// <summary>
    /// Trace levels used by the module loader.
    /// </summary>
    public enum ModuleDebugLevels
    {
        mdl_trace = 5
    }

    /// <summary>
    /// Opens the debug outputs named by the "DebugObjects" preference and
    /// routes leveled messages to them.
    /// </summary>
    public class DebugOutput
    {
        public enum Priority
        {
            Important = 1
        }

        private static ArrayList m_outputs = new ArrayList();

        /// <summary>
        /// Creates one output for each class name in the "DebugObjects" preference,
        /// titles and shows it.  These outputs replace those opened before.
        /// </summary>
        /// <param name="title">the title given to each output</param>
        public DebugOutput(string title)
        {
            ArrayList outputs = new ArrayList();
            string[] debugClasses = (string[])Preferences.GetValue("DebugObjects");
            foreach (string className in debugClasses)
            {
                if (className == null)
                {
                    continue;
                }
                IDebug output = (IDebug)Activator.CreateInstance(Type.GetType(className, true));
                output.SetTitle(title);
                output.ShowDisplay();
                outputs.Add(output);
            }
            lock (typeof(DebugOutput))
            {
                m_outputs = outputs;
            }
        }

        /// <summary>
        /// Writes the message to every open output when level is at or below the
        /// "DebugLevel" preference.  Without formatParams the message is written as it is.
        /// </summary>
        public static void WriteLine(string msg, int level, params object[] formatParams)
        {
            lock (typeof(DebugOutput))
            {
                if (m_outputs.Count == 0 || !Preferences.DoesKeyExist("DebugLevel")
                    || level > (int)Preferences.GetValue("DebugLevel"))
                {
                    return;
                }
                foreach (IDebug output in m_outputs)
                {
                    if (formatParams == null || formatParams.Length == 0)
                    {
                        output.WriteLine(msg);
                    }
                    else
                    {
                        output.WriteLine(msg, formatParams);
                    }
                }
            }
        }
    }
}
