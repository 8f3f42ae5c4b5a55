using System;
using System.IO;
using Com.HP.App.HPTools.HPDebug;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void LoadsManifestValuesTypedWithDirectories()
        {
            new Preferences(TestRoot.Path + "\\");

            Assert.Equal((IntPtr)204800, Preferences.GetValue("MinWorkingSet"));
            Assert.Equal(30, Preferences.GetValue("WMIDelayLength"));
            Assert.Equal("HPToolkit", Preferences.GetValue("AppName"));
            Assert.Equal(TestRoot.Path, Preferences.GetValue("RootDirectory"));
            Assert.Equal(TestRoot.Path + @"\defaults", Preferences.GetValue("DefaultsDirectory"));
            Assert.Equal(TestRoot.Path + @"\products", Preferences.GetValue("ProductsDirectory"));
            Assert.Equal(TestRoot.Path + @"\documentation", Preferences.GetValue("FrameworkDocDirectory"));
            Assert.Equal(new string[] { "Main" }, Preferences.ViewList);
        }

        [Fact]
        public void DebugOutputWritesAtOrBelowDebugLevel()
        {
            TestRoot.LoadPreferences();
            int debugLevel = (int)Preferences.GetValue("DebugLevel");
            TextWriter console = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                DebugOutput.WriteLine("at level", debugLevel);
                DebugOutput.WriteLine("below {0}", debugLevel - 1, "level");
                DebugOutput.WriteLine("above level", debugLevel + 1);
                DebugOutput.WriteLine("kept {as is}", 1);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("at level\nbelow level\nkept {as is}\n", captured.ToString().Replace("\r\n", "\n"));
        }
    }
}
