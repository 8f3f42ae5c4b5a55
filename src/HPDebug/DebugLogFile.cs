/*
 * Appends timestamped debug text to a per-application log file under the common application data
 * folder, and moves it to a single store file once it reaches a size limit. The constructor fixes
 * both paths from the "AppName" preference. Every Write and WriteLine overload funnels into
 * WriteData, which picks the writer call by WriteOptions. The window-related IDebug members do
 * nothing here.
 */
using System;
using System.Text;
using System.IO;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPTools.HPDebug
{

  public class DebugLogFile : IDebug
  {
    /// <summary>
    /// Chooses the StreamWriter call WriteData makes: the WriteLine forms end the entry with a
    /// newline and the Write forms do not. The higher-numbered forms also pass format arguments.
    /// </summary>
    private enum WriteOptions
    {
      WriteLine1 = 0,
      WriteLine2,
      WriteLine3,
      Write1,
      Write2
    }

    /// <summary>
    /// Rollover threshold in bytes, shared by all instances and write-only.
    /// </summary>
    public static long MaxSize
    {
      set
      {
        m_maxSize = value;
      }
    }

    string m_logFile = "LogFile.txt";
    string m_logFileStore = "LogFileStore.txt";

    protected internal static long m_maxSize = 1000000;

    public DebugLogFile()
    {
      StringBuilder sbuilder = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
      // Preferences.GetValue throws if no preference has been set yet, so Preferences must be
      // loaded before this runs; a missing key gives null, which becomes an empty name.
      string appName = (string)Preferences.GetValue("AppName");
      if (appName == null)
      {
        appName = string.Empty;
      }
      string appKey = @"\Hewlett-Calmelix";

      sbuilder.Append(appKey);
      // When the fixed folder is absent, the whole chain up to Logs is created in one call, since
      // CreateDirectory makes intermediate folders. Otherwise each missing level is created
      // separately with an Everyone full-control rule.
      if (!Directory.Exists(sbuilder.ToString()))
      {
        sbuilder.Append("\\").Append(appName).Append("\\").Append("Logs");
        OSUtils.SetEveryoneFullAccessDirectorySecurity(sbuilder.ToString());
      }
      else
      {
        sbuilder.Append("\\").Append(appName);
        if (!Directory.Exists(sbuilder.ToString()))
        {
          OSUtils.SetEveryoneFullAccessDirectorySecurity(sbuilder.ToString());
        }
        sbuilder.Append("\\").Append(@"Logs");
        if (!Directory.Exists(sbuilder.ToString()))
        {
          OSUtils.SetEveryoneFullAccessDirectorySecurity(sbuilder.ToString());
        }
      }
      // For AppName "Tool" this gives ...\Tool\Logs\ToolDebugLog.txt, and the store file below is
      // ToolDebugLogStore.txt in the same folder.
      m_logFile = sbuilder.ToString() + "\\" + appName + "DebugLog.txt";
      m_logFileStore = sbuilder.ToString() + @"\" + appName + "DebugLogStore.txt";
    }

    public void WriteLine()
    {
      WriteData(WriteOptions.WriteLine1, null, null);
    }

    public void WriteLine(string msg)
    {
      WriteData(WriteOptions.WriteLine2, msg, null);
    }

    public void Write(string msg)
    {
      WriteData(WriteOptions.Write1, msg, null);
    }

    public void WriteLine(string msg, params object[] formatParams)
    {
      WriteData(WriteOptions.WriteLine3, msg, formatParams);
    }

    public void Write(string msg, params object[] formatParams)
    {
      WriteData(WriteOptions.Write2, msg, formatParams);
    }

    private void WriteData(WriteOptions type, string msg, params object[] formatParams)
    {
      // Locking on the type serializes writes from every instance in the process, so entries and
      // rollovers do not interleave.
      lock (typeof(DebugLogFile))
      {
        if (!File.Exists(m_logFile))
        {
          OSUtils.SetEveryoneFullAccessFileSecurity(m_logFile);
        }
        DateTime now = DateTime.Now;
        // Each entry, even a bare WriteLine, starts with the local time in the RFC 1123 "r"
        // pattern followed by "; ".
        string preFix = now.ToString("r") + "; ";

        FileInfo info = new FileInfo(m_logFile);
        StreamWriter w = null;
        try
        {
          w = File.AppendText(m_logFile);
          switch (type)
          {
            // WriteLine
            case WriteOptions.WriteLine1:
              w.Write(preFix);
              w.WriteLine();
              break;
            // WriteLine
            case WriteOptions.WriteLine2:
              w.Write(preFix);
              w.WriteLine(msg);
              break;
            // WriteLine
            case WriteOptions.WriteLine3:
              w.Write(preFix);
              w.WriteLine(msg, formatParams);
              break;
            // Write
            case WriteOptions.Write1:
              w.Write(preFix);
              w.Write(msg);
              break;

            // Write
            case WriteOptions.Write2:
              w.Write(preFix);
              w.Write(msg, formatParams);
              break;
          }
          w.Close();
          // Checked after the writer is closed; once the log reaches m_maxSize it becomes the
          // store file, and the next write starts a fresh log.
          if (info.Length >= m_maxSize)
          {
            try
            {
              info.MoveTo(m_logFileStore);
              OSUtils.SetEveryoneFullAccessFileSecurity(m_logFileStore);
            }
            catch
            {
              // MoveTo fails if the target exists, so an old store file, or an empty directory of
              // that name, is removed before the retry; a second failure falls to the outer catch.
              if (File.Exists(m_logFileStore))
              {
                File.Delete(m_logFileStore);
              }
              else if (Directory.Exists(m_logFileStore))
              {
                Directory.Delete(m_logFileStore);
              }
              info.MoveTo(m_logFileStore);
              OSUtils.SetEveryoneFullAccessFileSecurity(m_logFileStore);
            }
          }
        }
        catch (Exception e)
        {
          // The error is only printed to the console; the caller never sees an exception.
          Console.WriteLine("Problem with log file: {0}", e.Message);
          if (w != null)
          {
            w.Close();
          }
        }
      }
    }

    public void SetTitle(string title)
    {
    }


    public void SetRect(int x, int y, int width, int height)
    {
    }

    public void ShowDisplay()
    {
    }

    public void Clear()
    {
      System.IO.File.Delete(m_logFile);
    }

    public string GetText()
    {
      return (null);
    }

    public DebugWin GetWindow()
    {
      return (null);
    }

    public void CleanUp()
    {
      System.IO.File.Delete(m_logFile);
    }
  }
}
