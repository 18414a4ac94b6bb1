/*
 * Holds a wait dialog open while mspaint edits a file: Load launches the editor and starts a
 * timer, and each tick checks whether the process has exited before closing.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace SylaRio
{
	public partial class GraphicEditingDialog :Form
	{
		private string mfilePath;
		private Process process;

		public GraphicEditingDialog(string filePath)
		{
			InitializeComponent();
			mfilePath = filePath;
		}

		private void GraphicEditingDialog_Load(object sender, EventArgs e)
		{
			// The quotes keep a path with spaces as one argument.
			process = Process.Start("mspaint.exe", @"""" + mfilePath + @"""");
			EditTimer.Start();
		}

		private void GraphicEditingDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Shutdown and owner-closing are cancelled so the dialog stays up until the editor
			// exits; other close reasons proceed.
			switch (e.CloseReason) {
			case CloseReason.WindowsShutDown:
			case CloseReason.FormOwnerClosing:
				e.Cancel = true;
				break;
			}
		}

		private void EditTimer_Tick(object sender, EventArgs e)
		{
			if (process.HasExited) {
				EditTimer.Stop();
				Close();
			}
		}
	}
}
