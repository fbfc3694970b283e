using System;

namespace SELVILOR.Printer
{
	/// <summary>
	/// Log window, open while the Debug setting is on. WriteLine may be called from any thread.
	/// </summary>
	public partial class frmDebug : WFForm
	{
		public frmDebug()
		{
			InitializeComponent();
		}

		public void WriteLine(string message)
		{
			var line = DateTime.Now.ToString("HH:mm:ss.fff") + "  " + message + Environment.NewLine;
			if (InvokeRequired)
			{
				BeginInvoke((Action)(() => txtLog.AppendText(line)));
			}
			else
			{
				txtLog.AppendText(line);
			}
		}
	}
}
