using System;
using System.IO;
using Com.HP.App.HPTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Com.HP.App.HPTools.Tests
{
    /// <summary>
    /// The repository root, which holds defaults/manifest.xml.
    /// </summary>
    internal static class TestRoot
    {
        public static readonly string Path = Find();

        private static string Find()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder. If no ancestor holds the manifest, Parent
            // becomes null and the next check throws.
            while (!File.Exists(System.IO.Path.Combine(dir.FullName, "defaults", "manifest.xml")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        /// <summary>
        /// Loads the manifest's preferences, as a program does at start.
        /// </summary>
        public static Preferences LoadPreferences()
        {
            // The path is passed without a trailing separator, unlike the call in
            // PreferencesTests.
            return new Preferences(Path);
        }
    }
}
