/*
 * Checks that loading the manifest under TestRoot gives typed values, and directory paths built
 * from the root.
 */
using System;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void LoadsManifestValuesTypedWithDirectories()
        {
            // The root is passed with a trailing backslash. RootDirectory is expected without it,
            // and each subfolder is expected to be joined with one backslash.
            new Preferences(TestRoot.Path + "\\");

            // Numbers come back typed, not as strings: MinWorkingSet as an IntPtr and
            // WMIDelayLength as an int.
            Assert.Equal((IntPtr)204800, Preferences.GetValue("MinWorkingSet"));
            Assert.Equal(30, Preferences.GetValue("WMIDelayLength"));
            Assert.Equal("HPToolkit", Preferences.GetValue("AppName"));
            Assert.Equal(TestRoot.Path, Preferences.GetValue("RootDirectory"));
            Assert.Equal(TestRoot.Path + @"\defaults", Preferences.GetValue("DefaultsDirectory"));
            Assert.Equal(TestRoot.Path + @"\products", Preferences.GetValue("ProductsDirectory"));
            Assert.Equal(TestRoot.Path + @"\documentation", Preferences.GetValue("FrameworkDocDirectory"));
            Assert.Equal(new string[] { "Main" }, Preferences.ViewList);
        }
    }
}
