/*
 * Checks RegistryMock through IRegistry. Values are stored per hive, key path and name, and each
 * typed read gets back what was written. Missing or mistyped values read as null or 0, a later
 * write replaces an earlier one, and listing gives the direct subkeys.
 */
using System.Collections.Generic;
using Com.HP.App.HPTools.Registry;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class RegistryMockTests
    {
        [Fact]
        public void ReadsBackValuesPerHiveAndListsSubKeys()
        {
            IRegistry registry = new RegistryMock();
            registry.SetStringValue(RegistryHive.LocalMachine, @"Software\HP", "Name", "toolkit");
            registry.SetDwordValue(RegistryHive.CurrentUser, @"Software\HP", "Count", 7);
            registry.SetMultiStringValue(RegistryHive.ClassesRoot, "http", "List", new List<string> { "a", "b" });
            registry.SetBinaryValue(RegistryHive.Users, "Bin", "Data", new byte[] { 1, 2 });
            registry.SetStringValue(RegistryHive.LocalMachine, @"Software\HP\Tools\Debug", "Level", "3");
            registry.SetStringValue(RegistryHive.LocalMachine, @"Software\HP\Fonts", "Size", "10");
            registry.SetStringValue(RegistryHive.LocalMachine, @"Software\HP\Tools\Trace", "Level", "5");
            // This second write to the same value replaces "5", so "4" is expected back.
            registry.SetStringValue(RegistryHive.LocalMachine, @"Software\HP\Tools\Trace", "Level", "4");

            Assert.Equal("toolkit", registry.ReadStringValue(RegistryHive.LocalMachine, @"Software\HP", "Name"));
            // The same path and name under another hive reads as null, so each hive is kept apart.
            Assert.Null(registry.ReadStringValue(RegistryHive.CurrentUser, @"Software\HP", "Name"));
            Assert.Equal(7u, registry.ReadDwordValue(RegistryHive.CurrentUser, @"Software\HP", "Count"));
            // Reading a string value as a dword is expected to give 0 rather than throw.
            Assert.Equal(0u, registry.ReadDwordValue(RegistryHive.LocalMachine, @"Software\HP", "Name"));
            Assert.Equal(new List<string> { "a", "b" }, registry.ReadMultiStringValue(RegistryHive.ClassesRoot, "http", "List"));
            Assert.Equal(new byte[] { 1, 2 }, registry.ReadBinaryValue(RegistryHive.Users, "Bin", "Data"));

            Assert.True(registry.DoesRegistryKeyExist(RegistryHive.CurrentUser, @"Software\HP", "Count"));
            Assert.False(registry.DoesRegistryKeyExist(RegistryHive.CurrentUser, @"Software\HP", "Missing"));
            // Nothing was written under CurrentConfig, so the lookup fails even though the path
            // and name match another hive.
            Assert.False(registry.DoesRegistryKeyExist(RegistryHive.CurrentConfig, @"Software\HP", "Count"));

            Assert.Equal("4", registry.ReadStringValue(RegistryHive.LocalMachine, @"Software\HP\Tools\Trace", "Level"));
            // Only direct children are listed, each once and in the order they were first created:
            // Tools, from Tools\Debug, comes before Fonts. The later Tools\Trace adds no second
            // entry.
            Assert.Equal(new List<string> { "Tools", "Fonts" }, registry.GetSubKeyNames(RegistryHive.LocalMachine, @"Software\HP"));
            // Paths are matched from the top of the hive, so "HP\Tools" without "Software" finds
            // no subkeys.
            Assert.Empty(registry.GetSubKeyNames(RegistryHive.LocalMachine, @"HP\Tools"));
        }
    }
}
