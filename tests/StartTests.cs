/*
 * Three startup checks run here: the single-instance guard, the fatal-error handler and the login
 * dialog. Each dialog answer goes to Ui before the call that shows the dialog, because ShowDialog
 * and DispMsg block; an answer that registers another one handles a dialog that appears later.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PIFile.Tests
{
	public class StartTests
	{
		[Fact]
		public void SecondCopyExitsWhileOneRuns()
		{
			// With the name held here, the copy started below should find it taken and exit on its
			// own.
			AppSingleInst Running = new AppSingleInst("PIFile.SingleInstance");
			Assert.False(Running.IsRunning());
			Process Copy = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\"") { UseShellExecute = false });
			bool Exited = Copy.WaitForExit(30000);
			// A copy still running after 30 seconds is killed so it does not outlive the test, and
			// the assertion then fails.
			if (!Exited)
			{
				Copy.Kill();
			}
			// The name is released before the assertion, so a failure still leaves it free for
			// later tests.
			Running.Release();
			Running.Close();
			Assert.True(Exited);
		}

		[Fact]
		public void AFatalErrorIsLoggedWhereTheUserCanWriteAndShownWithItsDetails()
		{
			string Log = Path.Combine(Path.GetTempPath(), "PIFile.Tests.log");
			AppExcept Except = new AppExcept("PIFile.Tests.log");
			string Shown = null;
			Ui.AnswerMessage(DialogResult.OK, Text => Shown = Text);
			Except.DispMsg(new InvalidOperationException("first fault"));
			// DispMsg ends the application; the quit it posts is taken here, not by the next dialog.
			Application.DoEvents();
			Assert.Contains(Log, Shown);
			Assert.Contains("first fault", File.ReadAllText(Log));

			// A log that cannot be written still leaves the error's details shown.
			File.Delete(Log);
			// A directory at the log's path makes writing the file fail.
			Directory.CreateDirectory(Log);
			Ui.AnswerMessage(DialogResult.OK, Text => Shown = Text);
			Except.DispMsg(new InvalidOperationException("second fault"));
			Application.DoEvents();
			Directory.Delete(Log);
			Assert.Contains("second fault", Shown);
		}

		[Fact]
		public void LoginRefusesAWrongPasswordAndAnEmptyNewOne()
		{
			DataStore Store = new DataStore();
			Store.InitCrypto("right");
			LoginForm Dlg = new LoginForm(DataStore.iDataVersion);
			Dlg.CheckData = Store.GetPasswordHash();
			string Shown = null;
			// A wrong password brings the BadPwd message, and answering it arms the reshown dialog
			// to accept the right one.
			Ui.Answer<LoginForm>(f =>
			{
				Ui.AnswerMessage(DialogResult.OK, Text =>
				{
					Shown = Text;
					Ui.Answer<LoginForm>(Again =>
					{
						Again.Pwd = "right";
						Ui.Click(Again, "OKBtn");
					});
				});
				f.Pwd = "wrong";
				Ui.Click(f, "OKBtn");
			});
			Assert.Equal(DialogResult.OK, Dlg.ShowDialog());
			Assert.Equal(new AppRes().GetString("BadPwd"), Shown);

			// No CheckData is set and no password is entered, so OK should bring NoPwd; cancelling
			// the reshown dialog returns Cancel.
			LoginForm New = new LoginForm(DataStore.iDataVersion);
			Ui.Answer<LoginForm>(f =>
			{
				Ui.AnswerMessage(DialogResult.OK, Text =>
				{
					Shown = Text;
					Ui.Answer<LoginForm>(Again => Ui.Click(Again, "CancelBtn"));
				});
				Ui.Click(f, "OKBtn");
			});
			Assert.Equal(DialogResult.Cancel, New.ShowDialog());
			Assert.Equal(new AppRes().GetString("NoPwd"), Shown);
		}
	}
}
