using System;
using Com.HP.App.HPTools;
using Com.HP.App.HPTools.HPDebug;

namespace Com.HP.App.HPTools.Example
{
    /// <summary>
    /// Loads the preferences under the root folder given, prints a few of them
    /// and writes a debug line through the outputs that the manifest names.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: HPToolkitExample <root folder>");
                return 1;
            }
            new Preferences(args[0]);
            foreach (string name in new string[] { "AppName", "DefaultsDirectory", "MinWorkingSet", "WMIDelayTimes", "DebugLevel" })
            {
                Console.WriteLine("{0} = {1}", name, Preferences.GetValue(name));
            }
            DebugOutput.WriteLine("{0} preferences loaded.", (int)DebugOutput.Priority.Important, Preferences.PreferencesTable.Count);
            return 0;
        }
    }
}
