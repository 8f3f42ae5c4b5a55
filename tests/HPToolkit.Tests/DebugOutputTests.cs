/*
 * Tests the debug output path. Each test first loads the manifest preferences through TestRoot.
 * Two tests put a single class name in "DebugObjects" before building a DebugOutput, which
 * replaces the shared static list of outputs. Messages then go through the static
 * DebugOutput.WriteLine, which compares each message's level with the "DebugLevel" preference. The
 * tests therefore depend on this order: load preferences, open the output, then write.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.HP.App.HPTools.HPDebug;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class DebugOutputTests
    {
        /// <summary>
        /// Opens the one debug output named, in place of those the manifest names.
        /// </summary>
        private static void OpenOutput(Type debugClass)
        {
            // The constructor reads "DebugObjects" and creates one output per class name, so this
            // value must be set first. The outputs it creates replace any that earlier tests
            // opened.
            Preferences.SetElement("DebugObjects", new string[] { debugClass.FullName });
            new DebugOutput("Test Output");
        }

        [Fact]
        public void DebugOutputWritesAtOrBelowDebugLevel()
        {
            TestRoot.LoadPreferences();
            int debugLevel = (int)Preferences.GetValue("DebugLevel");
            // Console.Out is swapped so that outputs writing to the console land in the
            // StringWriter. It is restored in finally, so a failing assertion cannot leave later
            // tests writing into this writer.
            TextWriter console = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                // With DebugLevel read as L, levels L and L-1 are written and L+1 is dropped. The
                // last call passes no format arguments, so its braces are written as they stand
                // and are not parsed as a format item.
                DebugOutput.WriteLine("at level", debugLevel);
                DebugOutput.WriteLine("below {0}", debugLevel - 1, "level");
                DebugOutput.WriteLine("above level", debugLevel + 1);
                DebugOutput.WriteLine("kept {as is}", 1);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Line endings are normalized, so the comparison holds whichever newline the outputs
            // write.
            Assert.Equal("at level\nbelow level\nkept {as is}\n", captured.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void DebugLogFileWritesDatedLinesAndMovesAFullLogToTheStore()
        {
            // A fresh name per run gives a log folder that no earlier run has touched, and the
            // finally block can delete that folder whole.
            string appName = "HPToolkitTest" + Guid.NewGuid().ToString("N");
            string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + @"\Hewlett-Calmelix\" + appName;
            string log = appFolder + @"\Logs\" + appName + "DebugLog.txt";
            string store = appFolder + @"\Logs\" + appName + "DebugLogStore.txt";
            TestRoot.LoadPreferences();
            Preferences.SetElement("AppName", appName);
            OpenOutput(typeof(DebugLogFile));
            try
            {
                // With MaxSize at 1, the test expects every write to leave no log file behind and
                // to end up at the tail of the store file.
                DebugLogFile.MaxSize = 1;
                DebugOutput.WriteLine("first", 1);
                Assert.False(File.Exists(log));
                Assert.EndsWith("; first", File.ReadAllText(store).TrimEnd());
                DebugOutput.WriteLine("second", 1);
                Assert.EndsWith("; second", File.ReadAllText(store).TrimEnd());

                DebugLogFile.MaxSize = 1000000;
                DebugOutput.WriteLine("third {0}", 1, "line");
                // Each log line is expected as an RFC 1123 style GMT date, then "; ", then the
                // formatted message.
                Assert.Matches(@"^\w{3}, \d{2} \w{3} \d{4} \d{2}:\d{2}:\d{2} GMT; third line$", File.ReadAllText(log).TrimEnd());
            }
            finally
            {
                DebugLogFile.MaxSize = 1000000;
                Directory.Delete(appFolder, true);
            }
        }

        [Fact]
        public void DebugWinShowsWrittenLinesUntilCleared()
        {
            TestRoot.LoadPreferences();
            OpenOutput(typeof(DebugWin));
            // Last() picks the newest DebugWin, because windows opened by earlier tests may still
            // be listed.
            DebugWin window = Application.OpenForms.OfType<DebugWin>().Last();
            try
            {
                Assert.Equal("Test Output", window.Text);
                DebugOutput.WriteLine("shown {0}", 1, "line");
                // Level 9 is expected to be above the manifest's DebugLevel, so this line never
                // reaches the window.
                DebugOutput.WriteLine("hidden", 9);
                Assert.Equal("shown line\n", window.GetText());
                window.Clear();
                Assert.Equal("", window.GetText());
            }
            finally
            {
                window.CleanUp();
            }
        }
    }
}
