using System;
using System.Windows.Forms;

namespace depthMonitorPC
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// FormPpal is the main window; the process exits when it closes.
			Application.Run(new FormPpal());
		}
	}
}
