using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;

public class AppSingleInst
{
	private Mutex mMutex;
	private bool bOwnMutex;
	private string mName;
	private FileStream mLock;

	/// <summary>
	/// The mutex is created unowned; ownership is taken only by IsRunning.
	/// </summary>
	public AppSingleInst(string AName)
	{
		bOwnMutex=false;
		mName=AName;
		mMutex=new Mutex(false,AName);
	}

    public bool IsRunning()
    {
		// Waits 50 ms; if another instance holds the mutex this returns true. An abandoned mutex
		// throws AbandonedMutexException here.
		bOwnMutex=mMutex.WaitOne(50,true);
		// Under Mono a named mutex is seen by its own process only, so a lock on a file in the
		// temp folder, held until Close, marks the running copy for the others.
		try
		{
			mLock=new FileStream(Path.Combine(Path.GetTempPath(),mName+".lock"),FileMode.OpenOrCreate);
			mLock.Lock(0,1);
		}
		catch (IOException)
		{
			return true;
		}
		return !bOwnMutex;
    }

    public void Release()
    {
        try
        {
            // Releasing a mutex this thread does not own raises ApplicationException, which is
            // swallowed.
            if (bOwnMutex == true)
                mMutex.ReleaseMutex();
        }
        catch (ApplicationException) { }
    }

	public void Close()
	{
		if (mLock!=null)
			mLock.Close();
		mMutex.Close();
	}

	//Return the IntPtr of the window belonging to process with name ExeName
	//pre-assumption: the window must be MainWindow
	public IntPtr GetRunningWindow(string ExeName)
	{
		Process[] CurProcess=Process.GetProcessesByName(ExeName);
		IntPtr WindowHandle=new IntPtr(0);
		if (CurProcess.Length==0)
		{
			WindowHandle=new IntPtr(0);
			return WindowHandle;
		}
		foreach (Process P in CurProcess)
		{
			IntPtr ZeroPtr=new IntPtr(0);
			// This loop runs at most once; it returns the first process that has a nonzero main
			// window handle, or zero if none do.
			for (WindowHandle=P.MainWindowHandle;WindowHandle!=ZeroPtr;)
			{
				WindowHandle=P.MainWindowHandle;
				break;
			}
			if (WindowHandle==ZeroPtr)
				continue;
			break;
		}
		return WindowHandle;
	}
}


//
// Global Exception handling routine
//
class AppExcept
{
	private string mLogName;

	public AppExcept(string LogName)
	{
		// The log goes to the temp folder, which the user can write.
		mLogName=Path.Combine(Path.GetTempPath(),LogName);
		try
		{
			// Each start clears the previous log, so the file only holds errors from the current
			// run.
			File.Delete(mLogName);
		}
		catch (Exception) 
		{
		}
	}

	public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
	{
		DispMsg(t.Exception);
	}	

	public void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		DispMsg(e.ExceptionObject as Exception);
	}

	//
	// Getting the Application Version by capturing it from the Exe file
	//
	private string GetAppVersion()
	{
		FileVersionInfo FileVer=FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
		StringBuilder AppVer=new StringBuilder();
		AppVer.AppendFormat("{0}.{1:00}.{2:0000}.{3}",FileVer.FileMajorPart,
			FileVer.FileMinorPart,FileVer.FileBuildPart,FileVer.FilePrivatePart);
		return AppVer.ToString();
	}

	//
	// This routine will preserved the Exception Message to log file, and 
	//	show to user for subsequent action
	//
	public void DispMsg(Exception e)
	{
		try
		{
			StringBuilder Msg=new StringBuilder();
			// A failure writing the file still falls through to showing that error's text,
			// followed by the fatal error's details.
			Msg.AppendFormat("A fatal error has occurred. Please email {0} to support@vendor.example. Error details:\n\n",
				mLogName);
			Msg.AppendFormat("{0}",e.ToString());
			
			// Append mode adds to the log created during this run.
			StreamWriter sw=new StreamWriter(new FileStream(mLogName,FileMode.Append));
			try
			{
				sw.Write(DateTime.Now.ToShortDateString()+" ");
				sw.WriteLine(DateTime.Now.ToLongTimeString());
				sw.WriteLine("Version {0}",GetAppVersion());
				sw.WriteLine(e.ToString());
			}
			finally
			{
				sw.Close();
			}
			MessageBox.Show(Msg.ToString(),Application.SafeTopLevelCaptionFormat,
				MessageBoxButtons.OK,MessageBoxIcon.Stop);
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message+"\n\n"+e,Application.SafeTopLevelCaptionFormat,
				MessageBoxButtons.OK,MessageBoxIcon.Stop);
		}
		finally
		{
			// Every path ends the application, including when writing the log or showing the
			// message fails.
			Application.Exit();
		}
	}
};
