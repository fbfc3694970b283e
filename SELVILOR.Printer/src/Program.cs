using System;
using System.IO.Pipes;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
	static class Program
	{
		/// <summary>
		/// Each argument is the path of a spool INI written by the fax printer. When an instance
		/// already answers on the pipe, the paths go to it and this process ends.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				using (var probe = new NamedPipeClientStream(PipeServer.PipeName))
				{
					probe.Connect(500);
				}
				foreach (var ini in args)
				{
					PipeClient.SendMessage(ini, false);
				}
				return;
			}
			catch (TimeoutException)
			{
				//no running instance: this one is it
			}

			foreach (var ini in args)
			{
				PipeServer.Instance.AddMessage(ini);
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmMain());
		}
	}
}
