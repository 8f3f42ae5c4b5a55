using System;

namespace Com.HP.App.HPTools.HPDebug
{

    /// <summary>
    /// This class reflects the functionality of the fictiion "stdout" file.  
    /// As such,  it assumes the semantics of other DebugOutput objects, 
    /// but it really writes to the console(cmd) window.
    /// </summary>
    public class DebugStdOut : IDebug
    {

        #region IDebug Members
        /// <summary>
        /// Stateless. Every member forwards straight to Console, so output follows wherever
        /// standard output is redirected.
        /// </summary>
        public DebugStdOut()
        {
        }

        public void WriteLine()
        {
            Console.WriteLine();
        }

        public void WriteLine(string msg)
        {
			Console.WriteLine(msg);
        }
        public void Write(string msg)
        {
			Console.Write(msg);
        }
        public void WriteLine(string msg,params object[] formatParams)
        {
			Console.WriteLine(msg,formatParams);
        }
        public void Write(string msg,params object[]formatParams)
        {
			Console.Write(msg,formatParams);
        }

        /// <summary>
        /// The window, text and cleanup members are no-ops, and GetText and GetWindow return null,
        /// since there is no buffer or window behind this output.
        /// </summary>
        public void SetTitle(string title)
        {
        }


        public void SetRect(int x,int y,int width,int height)
        {
        }

        public void ShowDisplay()
        {
        }

        public void Clear()
        {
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
        }
        #endregion
    }
}
