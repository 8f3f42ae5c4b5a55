using Com.HP.App.HPTools.HPDebug;

using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

using Microsoft.Win32;
namespace Com.HP.App.HPTools
{
  public class OSUtils
  {
    /// <summary>
    /// Members are numbered from 0 in declaration order and must match the integers GetOS returns.
    /// Inserting or reordering values changes that mapping.
    /// </summary>
    public enum OSVER
    {
      UNINITIALIZED,
      WIN2K,
      WINXP,
      WIN2K3,
      WINX64,
      WINVISTA,
      WINVISTA64,
      UNSUPPORTED
    }

    /// <summary>
    /// This is the access right passed to OpenProcess so that IsWow64Process can query the handle.
    /// </summary>
    private const int PROCESS_QUERY_INFORMATION = 0x400;
        private static IsWow64ProcessHandler _isWow64Process;
        private static bool _processArchitectureDiscovered;
        private static bool _is64BitProcess;

        private delegate Boolean IsWow64ProcessHandler(IntPtr processHandle, out Boolean is64Process);

        //  Added for x64 detection.
        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle,int dwProcessId);

        /// <summary>
        /// GetProcAddress has only an ANSI entry point and takes ANSI export names, hence Ansi with
        /// ExactSpelling.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, String procName);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(String lpModuleName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

    [DllImport("NativeUtils.dll")]
    protected static extern OSVER GetOS();

    /// <summary>
    /// Reads the file's current ACL and adds one rule for the named account, keeping the existing
    /// entries. An empty file is created first if needed. Failures are only printed to the console;
    /// this method never throws.
    /// </summary>
    public static void AddFileSecurity(string fileName,
                                     string account,
                                     FileSystemRights rights,
                                     AccessControlType controlType)
    {

      try
      {
        if (!File.Exists(fileName))
        {
          using (FileStream tempStream = File.Create(fileName))
          {
            // created the file
          }
        }
        FileSecurity fSecurity = File.GetAccessControl(fileName);
        fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
        File.SetAccessControl(fileName, fSecurity);
      }
      catch (Exception e)
      {

        Console.WriteLine("OSUtils.AddFileSecurity exception: {0}", e.Message);
      }
    }

    /// <summary>
    /// Directory counterpart of AddFileSecurity. The rule carries no inheritance flags, so it
    /// covers the directory itself and not its contents. Failures are only printed.
    /// </summary>
    public static void AddDirectorySecurity(string dirName,
                                            string account,
                                            FileSystemRights rights,
                                            AccessControlType controlType)
    {
      try
      {
        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName);
        }

        DirectorySecurity dSecurity = Directory.GetAccessControl(dirName);

        FileSystemAccessRule fRule = new FileSystemAccessRule(account, rights, controlType);


        dSecurity.AddAccessRule(fRule);

        Directory.SetAccessControl(dirName, dSecurity);
      }
      catch (Exception e)
      {
        Console.WriteLine("OSUtils.AddDirectorySecurity exception: {0}", e.Message);
      }
    }

    /// <summary>
    /// Same as the account overload, with the rule granted to Everyone (the World SID).
    /// </summary>
    public static void AddFileSecurity(string fileName,
                                            FileSystemRights rights,
                                            AccessControlType controlType)
    {

      try
      {
        if (! File.Exists(fileName))
        {
          using (FileStream tempStream= File.Create(fileName))
          {
            // created the file
          }

        }
        FileSecurity    fSecurity = File.GetAccessControl(fileName);
        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

        fSecurity.AddAccessRule(new FileSystemAccessRule(sid, rights, controlType));
        File.SetAccessControl(fileName, fSecurity);
      }
      catch (Exception e)
      {

        Console.WriteLine("OSUtils.AddFileSecurity exception: {0}", e.Message);
      }
    }

    public static void AddDirectorySecurity(string dirName,
     
                                            FileSystemRights rights,
                                            AccessControlType controlType)
    {
      try
      {
        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName);
        }

        DirectorySecurity dSecurity = Directory.GetAccessControl(dirName);

        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
        FileSystemAccessRule fRule 
          = new FileSystemAccessRule(sid, rights, controlType);


        dSecurity.AddAccessRule(fRule);

        Directory.SetAccessControl(dirName, dSecurity);
      }
      catch (Exception e)
      {

        Console.WriteLine("OSUtils.AddDirectorySecurity exception: {0}", e.Message);
      }
    }

    /// <summary>
    /// Unlike AddFileSecurity, this starts from an empty descriptor holding only the Everyone
    /// full-control rule instead of extending the current ACL. A missing file is created with that
    /// descriptor in the same call. Exceptions are printed, not thrown.
    /// </summary>
    public static void SetEveryoneFullAccessFileSecurity(string fileName)
    {

      try
      {
        FileSecurity fSecurity = new FileSecurity();

        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
        FileSystemAccessRule fRule
          = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);

        fSecurity.SetAccessRule(fRule);

        if (!File.Exists(fileName))
        {
          using (FileStream tempStream = File.Create(fileName, 1024,
                                                 FileOptions.None,
                                                 fSecurity))
          {
            // created the file
          }

        }
        else
        {
          File.SetAccessControl(fileName, fSecurity);
        }
      }
      catch (Exception e)
      {

        Console.WriteLine("OSUtils.SetEveryoneFullAccessFileSecurity exception: {0}", e.Message);
      }
    }

    public static void SetEveryoneFullAccessDirectorySecurity(string dirName)
    {
      try
      {
        DirectorySecurity dSecurity = new DirectorySecurity();

        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

        // ContainerInherit and ObjectInherit make the grant flow down to subfolders and to files
        // created inside, such as the debug log.
        FileSystemAccessRule fRule 
          = new FileSystemAccessRule(sid
                                    ,FileSystemRights.FullControl
                                    , InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit
                                    , PropagationFlags.None
                                    , AccessControlType.Allow);
        dSecurity.SetAccessRule(fRule);

        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName, dSecurity);
        }
        else
        {
          Directory.SetAccessControl(dirName, dSecurity);
        }

      }
      catch (Exception e)
      {

        Console.WriteLine("OSUtils.SetEveryoneFullAccessDirectorySecurity exception: {0}", e.Message);
      }
    }

    public static void GetFullAccessWritableFileStream(string fileName)
    {
    }

    #region 64 Bit Detection Support 

    /// <summary>
    /// .NET exposes the OSDescription and other information about the PLATFORM.
    /// However, while the platform may be Windows 7 x64, the managed application running on it may be
    /// injected as a 32-bit process.
    /// 
    /// To provide some introspection on the managed application's process -- 
    /// 64-bit process or 32-bit process, we need to use PInvoke to kernel32.
    /// 
    /// This method tests the process by looking up the managed process architecture using PInvoke.
    /// </summary>
    public static bool IsCurrentProcessx64
    {
        get
        {
            // Computed on the first read and cached in statics for the life of the process.
            if (!_processArchitectureDiscovered)
            {
                // The process id is wrapped in an IntPtr only to fit Isx64Process's parameter; it
                // is converted back with ToInt32.
                _is64BitProcess = Isx64Process(new System.IntPtr(System.Diagnostics.Process.GetCurrentProcess().Id));
                _processArchitectureDiscovered = true;
            }

            return _is64BitProcess;

        }
        
    }

    /// <summary>
    ///  Helper method for PInvoke discovery of process architecture.
    /// </summary>
    /// <param name="processId">the process id</param>
    /// <returns>bool true if process is 64-Bit, otherwise false</returns>
    public static bool Isx64Process(IntPtr processId)
    {
        // IsWow64Process is resolved at run time. If it has never been resolved because kernel32
        // lacks the export, the method reports false.
        IntPtr moduleHandle = GetModuleHandle("kernel32");
        IntPtr address = GetProcAddress(moduleHandle, "IsWow64Process");
        if (address != IntPtr.Zero)
        {          
            _isWow64Process =
                (IsWow64ProcessHandler)Marshal.GetDelegateForFunctionPointer(address, typeof(IsWow64ProcessHandler));
        }
        if (_isWow64Process != null)
        {
            IntPtr procHandle = OpenProcess(PROCESS_QUERY_INFORMATION, false, processId.ToInt32());
            try
            {
                bool is64 = false;
                // The out value is true for a 32-bit process on 64-bit Windows. So a 64-bit
                // process on a 64-bit OS gives !false && true = true, a 32-bit process there gives
                // false, and any process on a 32-bit OS gives false.
                if (_isWow64Process(procHandle,out is64) != false)
                {
                    return !is64 && Environment.Is64BitOperatingSystem; // true if process is native 64-bit
                }
                // When the call fails, the Win32 error is printed and the method falls through to
                // false.
                int error = Marshal.GetLastWin32Error();
                
                Console.WriteLine("LastError:" + error);
            }
            finally
            {
                // Runs both after an early return and after a failed call.
                CloseHandle(procHandle);
            }
        }
        return false;
    }
    /// <summary>
    /// Method used to launch the default browser.  
    /// 
    /// There's some magic that occurs that was somehow lost over Javascript to C#.
    /// Specifically, opening the "html/xml" associated type from the 
    /// Registry would invoke Internet Explorer.
    /// In effect we are replicating the what you find in the normal 
    /// Debugging IForm, but in reverse. 
    /// we retieve the launch instructions from the registry, and then
    /// replace the GUI object with the literal HREF to use with the 
    /// program found there.
    /// </summary>
    /// <param name="url">the url to load in the default browser</param>
    public static void LaunchDefaultBrowser(String url)
    {
      // Reads the default "http" open command from HKEY_CLASSES_ROOT, keeps only its executable
      // part and passes the URL as the argument. Nothing happens when the key is missing. Only
      // Win32Exception is caught, so other errors propagate, such as a missing default value.
      try
      {
        using (RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command"))
        {
          if (regKey != null)
          {
            string registryProg = regKey.GetValue("").ToString();
            int index = registryProg.ToLower().IndexOf(".exe");
            string exeProg;
            string orgUrl;
            if (index == -1)
            {
              // Without ".exe" in the command, the URL itself is started and the shell picks its
              // handler.
              exeProg = url;
              orgUrl = "";
            }
            else
            {
              // The substring keeps ".exe" plus one more character, which for a quoted path is the
              // closing quote. For a command starting "C:\B\b.exe" in quotes followed by "%1", the
              // program is the quoted path; the command's own arguments are dropped.
              exeProg = registryProg.Substring(0, index + 5);
              orgUrl = url;
            }
            ProcessStartInfo psi = new ProcessStartInfo(exeProg);

            psi.Arguments = " " + orgUrl;
            psi.CreateNoWindow = false;
            psi.Verb = "Open";
            Process.Start(psi);
          }
        }
      }
      catch (System.ComponentModel.Win32Exception exception)
      {

        DebugOutput.WriteLine("Error trying to launch browser from help URL - {0}", 2, exception.Message);
      }
    }
    /// <summary>
    /// Method used to invoke the operating system enumeration provided by calling end referencing 
    /// the private static delegation to the underlying NativeUtilities call.
    /// </summary>
    /// <returns>the OS description.</returns>
    public static OSVER GetOSVersion()
    {
      // Loading NativeUtils.dll or finding its GetOS export can fail here with
      // DllNotFoundException or EntryPointNotFoundException.
      return GetOS();
    }

    #endregion 64 Bit Detection Support
  }
}
