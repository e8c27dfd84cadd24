namespace PIFile
{
	using System;
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// The program's start.
	/// </summary>
	internal class Program
	{
		/// <summary>
		/// Joins the global error handler, lets only one copy run, and runs the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			AppExcept Except = new AppExcept("PIFile.log");
			Application.ThreadException += new ThreadExceptionEventHandler(Except.OnThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Except.OnUnhandledException);

			AppSingleInst SingleInst = new AppSingleInst("PIFile.SingleInstance");
			if (!SingleInst.IsRunning())
			{
				Application.Run(new MainForm());
			}
			SingleInst.Release();
			SingleInst.Close();
		}
	}
}
