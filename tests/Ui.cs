using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PIFile.Tests
{
	/// <summary>
	/// Drives the program's forms as a user does: answers the next dialog while it is shown.
	/// </summary>
	static class Ui
	{
		/// <summary>
		/// When a form that Match accepts is shown and takes input, Reply is called with it.
		/// </summary>
		public static void Answer(Func<Form, bool> Match, Action<Form> Reply)
		{
			Timer Poll = new Timer();
			Poll.Interval = 50;
			Poll.Tick += (s, e) =>
			{
				Form Dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Enabled && Match(f));
				if (Dlg != null)
				{
					Poll.Dispose();
					Reply(Dlg);
				}
			};
			Poll.Start();
		}

		public static void Answer<T>(Action<T> Reply) where T : Form
		{
			Answer(f => f is T, f => Reply((T)f));
		}

		/// <summary>
		/// Answers the next message box with Result and keeps its text in Shown.
		/// </summary>
		public static void AnswerMessage(DialogResult Result, Action<string> Shown = null)
		{
			Answer(f => f.GetType().Name == "MessageBoxForm", f =>
			{
				Shown?.Invoke(Get<string>(f, "msgbox_text"));
				f.DialogResult = Result;
			});
		}

		public static Control Find(Control Parent, string Name)
		{
			return Parent.Controls.Find(Name, true)[0];
		}

		public static void Click(Control Parent, string Name)
		{
			((Button)Find(Parent, Name)).PerformClick();
		}

		public static object Call(object Target, string Method, params object[] Args)
		{
			return Target.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Target, Args);
		}

		public static T Get<T>(object Target, string Field)
		{
			return (T)Target.GetType().GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Target);
		}
	}
}
