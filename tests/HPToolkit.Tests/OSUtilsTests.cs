/*
 * Tests OSUtils against the platform it runs on. Each test gets its own random temp folder, which
 * the constructor creates and Dispose deletes with everything under it. The tests cover process
 * and OS queries, security setters that are expected to create a missing file or folder, and
 * LaunchDefaultBrowser, which runs the command registered for http with the URL.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class OSUtilsTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public OSUtilsTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void AnswersOSQueriesThroughNativeLibraries()
        {
            Assert.Equal(Environment.Is64BitProcess, OSUtils.IsCurrentProcessx64);
            // An IntPtr of int.MaxValue is expected to answer false rather than throw.
            Assert.False(OSUtils.Isx64Process(new IntPtr(int.MaxValue)));
            // On the platform these tests run on, the OS version is expected to come back
            // UNSUPPORTED.
            Assert.Equal(OSUtils.OSVER.UNSUPPORTED, OSUtils.GetOSVersion());
            Assert.Equal("Everyone", SIDProcessor.NameOfWorldSid);
        }

        [Fact]
        public void SecuritySettersCreateWhatDoesNotExistYet()
        {
            // The current user's name is used so the account surely exists.
            string user = Environment.UserName;
            // None of these paths exist yet; the assertions below expect each call to have created
            // its file or folder.
            OSUtils.AddFileSecurity(Path.Combine(m_folder, "account.txt"), user, FileSystemRights.Read, AccessControlType.Allow);
            OSUtils.AddDirectorySecurity(Path.Combine(m_folder, "account"), user, FileSystemRights.Read, AccessControlType.Allow);
            OSUtils.AddFileSecurity(Path.Combine(m_folder, "world.txt"), FileSystemRights.Read, AccessControlType.Allow);
            OSUtils.AddDirectorySecurity(Path.Combine(m_folder, "world"), FileSystemRights.Read, AccessControlType.Allow);
            OSUtils.SetEveryoneFullAccessFileSecurity(Path.Combine(m_folder, "everyone.txt"));
            OSUtils.SetEveryoneFullAccessDirectorySecurity(Path.Combine(m_folder, "everyone"));

            Assert.True(File.Exists(Path.Combine(m_folder, "account.txt")));
            Assert.True(Directory.Exists(Path.Combine(m_folder, "account")));
            Assert.True(File.Exists(Path.Combine(m_folder, "world.txt")));
            Assert.True(Directory.Exists(Path.Combine(m_folder, "world")));
            Assert.True(File.Exists(Path.Combine(m_folder, "everyone.txt")));
            Assert.True(Directory.Exists(Path.Combine(m_folder, "everyone")));
        }

        [Fact]
        public void LaunchDefaultBrowserRunsTheRegisteredProgramWithTheUrl()
        {
            // Mono's registry lives under MONO_REGISTRY_PATH, read at its first use.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(m_folder, "registry"));
            string received = Path.Combine(m_folder, "received.txt");
            // The code keeps one character after ".exe", the closing quote on Windows.
            string browser = Path.Combine(m_folder, "browser.exe_");
            // The script writes its arguments into received.txt, so the test can read which URL
            // arrived. chmod makes the script runnable.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" > '" + received + "'\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();

            // With no http command registered yet, the call is expected to launch nothing and not
            // throw.
            OSUtils.LaunchDefaultBrowser("http://localhost/help");
            Assert.False(File.Exists(received));

            using (RegistryKey command = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command"))
            {
                // "-nohome" follows the program path, but only the URL is expected to arrive, so
                // text after the path is expected to be dropped.
                command.SetValue("", browser + " -nohome");
            }
            try
            {
                OSUtils.LaunchDefaultBrowser("http://localhost/help");
                // The launched process runs on its own, so the test polls up to 50 × 100 ms = 5 s
                // for its file.
                for (int i = 0; i < 50 && !File.Exists(received); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("http://localhost/help", File.ReadAllText(received).Trim());
            }
            finally
            {
                // The whole http key is deleted, so later runs start with no browser registered.
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("http");
            }
        }
    }
}
