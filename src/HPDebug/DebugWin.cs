/*
 * Provides a resizable form that collects debug text in a read-only rich text box and implements
 * IDebug, so callers write to it through Write and WriteLine, retitle, position and show it, and
 * release it with CleanUp. Every write appends to the end of the box and forces an immediate
 * repaint. The Clear button empties the box through the same Clear method that callers use. The
 * Save button writes the contents to a file as RTF or plain text. After disposal the box reference
 * is null, and the write and clear methods then do nothing.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Com.HP.App.HPTools.HPDebug;

#endregion

namespace Com.HP.App.HPTools.HPDebug
{
	/// <summary>
	/// Summary description for DebugWin.
	/// </summary>
    public class DebugWin : System.Windows.Forms.Form, IDebug
    {
		/// <summary>
		/// Read-only, non-wrapping box that holds all written text; Dispose sets it to null, and
		/// the null checks in the write and clear methods depend on that.
		/// </summary>
		private System.Windows.Forms.RichTextBox _debugEditControl;
		private System.Windows.Forms.Button _saveButton;
		private System.Windows.Forms.Button _clearButton;
		private System.Windows.Forms.Panel _lowerPanel;
		private System.Windows.Forms.Panel _mainPanel;
		private System.Windows.Forms.Panel _savePanel;
		private System.Windows.Forms.Panel _clearPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container _debugWindowComponents = null;


		public DebugWin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it, so the write methods do not throw when called
            // off the UI thread.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _debugEditControl = new System.Windows.Forms.RichTextBox();
            _saveButton = new System.Windows.Forms.Button();
            _clearButton = new System.Windows.Forms.Button();
            _lowerPanel = new System.Windows.Forms.Panel();
            _mainPanel = new System.Windows.Forms.Panel();
            _savePanel = new System.Windows.Forms.Panel();
            _clearPanel = new System.Windows.Forms.Panel();
            _lowerPanel.SuspendLayout();
            _mainPanel.SuspendLayout();
            _savePanel.SuspendLayout();
            _clearPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _debugEditControl
            // 
            this._debugEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._debugEditControl.Location = new System.Drawing.Point(0, 0);
            this._debugEditControl.Name = "_debugEditControl";
            this._debugEditControl.ReadOnly = true;
            this._debugEditControl.Size = new System.Drawing.Size(516, 370);
            this._debugEditControl.TabIndex = 1;
            this._debugEditControl.Text = "";
            this._debugEditControl.WordWrap = false;
            // 
            // _saveButton
            // 
            this._saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._saveButton.Location = new System.Drawing.Point(80, 8);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(115, 23);
            this._saveButton.TabIndex = 3;
            this._saveButton.Text = "Save...";
            this._saveButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._saveButton_MouseDown);
            // 
            // _clearButton
            // 
            this._clearButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._clearButton.Location = new System.Drawing.Point(0, 8);
            this._clearButton.Name = "_clearButton";
            this._clearButton.Size = new System.Drawing.Size(115, 23);
            this._clearButton.TabIndex = 4;
            this._clearButton.Text = "Clear";
            this._clearButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._clearButton_MouseDown);
            // 
            // _lowerPanel
            // 
            this._lowerPanel.Controls.Add(this._savePanel);
            this._lowerPanel.Controls.Add(this._clearPanel);
            this._lowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._lowerPanel.Location = new System.Drawing.Point(10, 380);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(516, 40);
            this._lowerPanel.TabIndex = 5;
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this._debugEditControl);
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainPanel.Location = new System.Drawing.Point(10, 10);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(516, 370);
            this._mainPanel.TabIndex = 6;
            // 
            // _savePanel
            // 
            this._savePanel.Controls.Add(this._saveButton);
            this._savePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this._savePanel.Location = new System.Drawing.Point(0, 0);
            this._savePanel.Name = "_savePanel";
            this._savePanel.Size = new System.Drawing.Size(200, 40);
            this._savePanel.TabIndex = 5;
            // 
            // _clearPanel
            // 
            this._clearPanel.Controls.Add(this._clearButton);
            this._clearPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._clearPanel.Location = new System.Drawing.Point(316, 0);
            this._clearPanel.Name = "_clearPanel";
            this._clearPanel.Size = new System.Drawing.Size(200, 40);
            this._clearPanel.TabIndex = 6;
            // 
            // DebugWin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 430);
            this.Controls.Add(this._mainPanel);
            this.Controls.Add(this._lowerPanel);
            this.DockPadding.All = 10;
            this.Name = "DebugWin";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Debug Window";
            this._lowerPanel.ResumeLayout(false);
            this._mainPanel.ResumeLayout(false);
            this._savePanel.ResumeLayout(false);
            this._clearPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void WriteLine()
        {
            if (_debugEditControl != null)
            {
                _debugEditControl.AppendText("\n");
                // Refresh repaints at once rather than waiting for the message loop, so the text
                // shows even while the caller keeps the UI thread busy.
                this.Refresh();
            }
        }
        public void WriteLine(string msg)
        {
            if (_debugEditControl != null)
            {
                _debugEditControl.AppendText(msg + "\n");
                this.Refresh();
            }
        }
        public void WriteLine(string msg, params object[] formatParams)
        {
            if (_debugEditControl != null)
            {
                // The newline is joined before formatting, so it becomes part of the format
                // string; for example WriteLine("x={0}", 5) appends "x=5" and a newline, and
                // literal braces in msg must be written as {{ and }}.
                _debugEditControl.AppendText(String.Format(msg + "\n", formatParams));
                this.Refresh();
            }
        }
        public void Write(string msg)
        {
            if (_debugEditControl != null)
            {
                _debugEditControl.AppendText(msg);
                this.Refresh();
            }
        }
        public void Write(string msg, params object[] formatParams)
        {
            if (_debugEditControl != null)
            {
                // No newline is added, so consecutive Write calls continue the same line.
                _debugEditControl.AppendText(String.Format(msg, formatParams));
                this.Refresh();
            }
        }

        public void SetTitle(string title)
        {
            this.Text = title;
        }

        public void SetRect(int x, int y, int width, int height)
        {
            this.SetBounds(x, y, width, height);
        }

        public void ShowDisplay()
        {
            this.Show();
        }

        public void Clear()
        {
            if (_debugEditControl != null)
            {
                _debugEditControl.Clear();
            }
        }

        public string GetText()
        {
            return _debugEditControl.Text;
        }

        public void CleanUp()
        {
            this.Dispose();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child objects are released only on explicit disposal; nulling the box turns later
			// writes and clears into no-ops.
			if( disposing )
			{
                if (_debugEditControl != null)
                {
                    _debugEditControl.Dispose();
                    _debugEditControl = null;
                }

                if (_debugWindowComponents != null)
                {
                    _debugWindowComponents.Dispose();
                }
			}
			base.Dispose( disposing );
		}

        private void _saveButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SaveFileDialog saveDiag = new SaveFileDialog();
            saveDiag.Filter = "RTF Files|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveDiag.FilterIndex = 1;
            saveDiag.RestoreDirectory = true;
            if ((saveDiag.ShowDialog() == DialogResult.OK) && (saveDiag.FileName.Length > 0))
            {
                if (_debugEditControl != null)
                {
                    // FilterIndex is 1-based and follows the order of the filter string: 1 saves
                    // rich text, because SaveFile without a stream type writes RTF, while 2 and
                    // any other choice, such as All files, save plain text.
                    if (saveDiag.FilterIndex == 1)
                    {
                        _debugEditControl.SaveFile(saveDiag.FileName);
                    }
                    else if (saveDiag.FilterIndex == 2)
                    {
                        _debugEditControl.SaveFile(saveDiag.FileName, RichTextBoxStreamType.PlainText);
                    }else
                    {
                        _debugEditControl.SaveFile(saveDiag.FileName, RichTextBoxStreamType.PlainText);
                    }
                }
            }

        }

        private void _clearButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Clear();
        }
    }
}
