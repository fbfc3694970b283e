using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
	/// <summary>
	/// Base of the app's forms. The public UI calls may come from worker threads; they are run on
	/// the thread that created the form.
	/// </summary>
	public class WFForm : Form
	{
		private readonly Thread uiThread = Thread.CurrentThread;
		private readonly ManualResetEvent handleReady = new ManualResetEvent(false);

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);
			handleReady.Set();
		}

		public void Set_StatusBar(string status)
		{
			Run_TaskOnSTAThread(new GenericArg(Set_StatusBar_Priv, status));
		}

		/// <summary>
		/// Forms with a status bar override this; it runs on the UI thread.
		/// </summary>
		protected virtual void Set_StatusBar_Priv(GenericArg status)
		{
		}

		public void Set_Cursor(Cursor c)
		{
			Run_TaskOnSTAThread(new GenericArg(a => Cursor = c, c));
		}

		public void Form_Close(DialogResult r)
		{
			Run_TaskOnSTAThread(new GenericArg(a => { DialogResult = r; Close(); }, r));
		}

		/// <summary>
		/// No owner window is passed: .NET refuses DefaultDesktopOnly (the MessageBoxDesc default)
		/// together with an owner.
		/// </summary>
		public void Show_MessageBox(MessageBoxDesc m)
		{
			Run_TaskOnSTAThread(new GenericArg(a => MessageBox.Show(m.text, m.caption, m.buttons, m.icon, m.defaultButton, m.options), m));
		}

		protected void Run_ThreadedTask(GenericArg a)
		{
			var bw = new BackgroundWorker();
			bw.DoWork += (s, e) => a.actionMethod(a);
			bw.RunWorkerAsync();
		}

		/// <summary>
		/// A worker can get here before the form has a handle (frmMain's startup thread); it waits
		/// until the form is shown.
		/// </summary>
		protected void Run_TaskOnSTAThread(GenericArg a)
		{
			if (Thread.CurrentThread == uiThread)
			{
				a.actionMethod(a);
				return;
			}
			handleReady.WaitOne();
			Invoke(a.actionMethod, a);
		}
	}
}
