/*
 * Drives the main window the way a user would: dialogs are answered with Answer before the call
 * that opens them, menu commands and handlers are reached by name with Call, and controls and
 * fields are read with Get and Find. The constructor points MainForm.DataFile at a fresh temporary
 * folder and OptionForm.RegPath at a cleared test key, so every test starts with no file and no
 * saved options. Dispose disposes the forms it opened and deletes the folder. Results are checked
 * in the tree, the item list and the file as DataStore reads it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using Xunit;
using static PIFile.Tests.Ui;

namespace PIFile.Tests
{
	public class MainFormTests : IDisposable
	{
		string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		List<Form> Forms = new List<Form>();

		public MainFormTests()
		{
			MainForm.DataFile = Path.Combine(Dir, "PIFile.dat");
			OptionForm.RegPath = @"Software\PIFile.Tests";
			// Clearing the key first means no options saved by another test are read at start.
			Registry.CurrentUser.DeleteSubKeyTree(OptionForm.RegPath, false);
		}

		public void Dispose()
		{
			Forms.ForEach(f => f.Dispose());
			Directory.Delete(Dir, true);
		}

		/// <summary>
		/// Opens the main window as a start does, giving Pwd at the password prompt.
		/// </summary>
		MainForm Start(string Pwd)
		{
			MainForm Form = new MainForm();
			Forms.Add(Form);
			// The answer is queued before Show, where the password prompt appears.
			Answer<LoginForm>(Dlg =>
			{
				Dlg.Pwd = Pwd;
				Click(Dlg, "OKBtn");
			});
			Form.Show();
			return Form;
		}

		static UltraTree Tree(MainForm Form)
		{
			return Get<UltraTree>(Form, "MainTree");
		}

		static ListView List(MainForm Form)
		{
			return Get<ListView>(Form, "MainList");
		}

		static void NewCategory(MainForm Form, string Name)
		{
			Answer<CateForm>(Cat =>
			{
				Cat.CateName = Name;
				Click(Cat, "OKBtn");
			});
			Call(Form, "OnFileMenu", "NewCate");
		}

		/// <summary>
		/// Type is the index chosen in TypeBox. Only Info1, Info2 and the note are filled; the
		/// other fields keep what the dialog gives them.
		/// </summary>
		static void NewItem(MainForm Form, int Type, string Desc, string Info1, string Info2, string Note)
		{
			Answer<ItemForm>(Edt =>
			{
				((ComboBox)Find(Edt, "TypeBox")).SelectedIndex = Type;
				Find(Edt, "DescBox").Text = Desc;
				Find(Edt, "Info1").Text = Info1;
				Find(Edt, "Info2").Text = Info2;
				Find(Edt, "InfoNote").Text = Note;
				Click(Edt, "OKBtn");
			});
			Call(Form, "OnFileMenu", "NewItem");
		}

		static void Popup(MainForm Form, string Key)
		{
			Call(Form, "OnPopupMenu", Key);
		}

		[Fact]
		public void NewCategoryAndItemReachTreeListAndFile()
		{
			MainForm Form = Start("pw");
			Assert.Equal("General", Tree(Form).Nodes[0].Text);
			NewCategory(Form, "Cards");
			NewItem(Form, 1, "Visa", "4111", "1234", "pin hint");

			UltraTreeNode Cards = Tree(Form).Nodes[1];
			Assert.Equal("Cards", Cards.Text);
			Assert.Equal("Visa", Cards.Nodes[0].Text);
			// Rows 1 and 2 show Info1 and Info2, labelled by the item's type, here type 1.
			Assert.Equal("Card Number:", List(Form).Items[1].Text);
			Assert.Equal("4111", List(Form).Items[1].SubItems[1].Text);
			Assert.Equal("1234", List(Form).Items[2].SubItems[1].Text);
			Assert.Equal("pin hint", Get<TextBox>(Form, "NoteBox").Text);

			List<string> Loaded = new List<string>();
			DataFileTests.Open(MainForm.DataFile, "pw", Loaded);
			// The file already holds the new category and item, so each change was saved without
			// closing the window. Info2 is not part of the trace.
			Assert.Equal(new[] { "Cat:General:0", "Cat:Cards:0", "Visa|4111|pin hint", "Success" }, Loaded);
		}

		static bool Enabled(MainForm Form, string Key)
		{
			UltraToolbarsManager BarMgr = Get<UltraToolbarsManager>(Form, "BarMgr");
			// The constructor is internal, so the arguments are made by reflection. Running the
			// form's handler for TreePopup, as opening that menu would, updates the tools' Enabled
			// before it is read.
			BeforeToolDropdownEventArgs Args = (BeforeToolDropdownEventArgs)Activator.CreateInstance(typeof(BeforeToolDropdownEventArgs),
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { BarMgr.Tools["TreePopup"] }, null);
			Call(Form, "BarMgr_BeforeToolDropdown", BarMgr, Args);
			return BarMgr.Tools[Key].SharedProps.Enabled;
		}

		[Fact]
		public void CutAndPasteMoveAnItemWithItsRecordIntoACategoryOnly()
		{
			MainForm Form = Start("pw");
			UltraTreeNode General = Tree(Form).Nodes[0];
			NewItem(Form, 3, "Mail", "alice", "secret", "");
			NewItem(Form, 3, "Bank", "bob", "other", "");
			NewCategory(Form, "Logins");
			UltraTreeNode Mail = General.Nodes[0];
			DataItem Record = (DataItem)Mail.Tag;

			Mail.Selected = true;
			Assert.True(Enabled(Form, "Cut"));
			// Nothing has been cut yet, so Paste is off.
			Assert.False(Enabled(Form, "Paste"));
			Popup(Form, "Cut");
			Assert.Equal(1, General.Nodes.Count);

			// Paste onto an item is refused.
			General.Nodes[0].Selected = true;
			Assert.False(Enabled(Form, "Paste"));
			Popup(Form, "Paste");
			// Bank, the only item left, gains no child.
			Assert.Equal(0, General.Nodes[0].Nodes.Count);

			UltraTreeNode Logins = Tree(Form).Nodes[1];
			Logins.Selected = true;
			Assert.False(Enabled(Form, "Cut"));
			Assert.True(Enabled(Form, "Paste"));
			Popup(Form, "Paste");
			Assert.Equal("Mail", Logins.Nodes[0].Text);
			// The pasted node carries the very record object, not a copy.
			Assert.Same(Record, Logins.Nodes[0].Tag);
			// Once pasted, the cut item cannot be pasted a second time.
			Assert.False(Enabled(Form, "Paste"));
		}

		[Fact]
		public void DeleteAsksFirstAndKeepsTheLastCategory()
		{
			MainForm Form = Start("pw");
			NewItem(Form, 0, "Note", "", "", "");
			string Asked = null;
			// The question is answered Yes, and its text is captured.
			AnswerMessage(DialogResult.Yes, Text => Asked = Text);
			Call(Form, "OnFileMenu", "Del");
			Assert.Equal(new AppRes().GetString("AskDelItem"), Asked);
			Assert.Equal(0, Tree(Form).Nodes[0].Nodes.Count);

			Tree(Form).Nodes[0].Selected = true;
			// With General as the only category, Del shows CantDelOne instead of asking, and the
			// category stays.
			AnswerMessage(DialogResult.OK, Text => Asked = Text);
			Call(Form, "OnFileMenu", "Del");
			Assert.Equal(new AppRes().GetString("CantDelOne"), Asked);
			Assert.Equal(1, Tree(Form).Nodes.Count);
		}

		[Fact]
		public void MakeCopyAddsAnEditedCopyBesideTheItem()
		{
			MainForm Form = Start("pw");
			// An item saved without a note is copied too.
			NewItem(Form, 3, "Mail", "alice", "secret", "");
			// The copy dialog opens with the item's values, and only the description is changed.
			Answer<ItemForm>(Edt =>
			{
				Find(Edt, "DescBox").Text = "Mail 2";
				Click(Edt, "OKBtn");
			});
			Popup(Form, "MakeCopy");
			Assert.Equal(new[] { "Mail", "Mail 2" }, Tree(Form).Nodes[0].Nodes.Cast<UltraTreeNode>().Select(n => n.Text));
			// The copy keeps Info1 from the original.
			Assert.Equal("alice", List(Form).Items[1].SubItems[1].Text);
		}

		[Fact]
		public void AVersion200FileShowsItsNotesAndKeepsThemWhenSaved()
		{
			Directory.CreateDirectory(Dir);
			DataStore Store = DataFileTests.Open(MainForm.DataFile, "pw");
			UltraTree Old = new UltraTree();
			Old.Nodes.Add("", "Old").Nodes.Add("", "Mail").Tag = DataFileTests.NewItem(Store, "Mail", "alice", "old note");
			Store.SaveData(Old.Nodes);
			// A version 200 item has neither the note length nor the modified date.
			List<byte> Data = File.ReadAllBytes(MainForm.DataFile).ToList();
			// With one item, the file ends in that item. Removing its last 8 bytes, then the 2
			// bytes before its NoteLen-byte note, drops the two newer fields, and the first four
			// bytes are then replaced by version 200.
			Data.RemoveRange(Data.Count - 8, 8);
			Data.RemoveRange(Data.Count - DataItem.NoteLen - 2, 2);
			Data.RemoveRange(0, 4);
			Data.InsertRange(0, BitConverter.GetBytes(200));
			File.WriteAllBytes(MainForm.DataFile, Data.ToArray());

			MainForm Form = Start("pw");
			Tree(Form).Nodes[0].Nodes[0].Selected = true;
			Assert.Equal("old note", Get<TextBox>(Form, "NoteBox").Text);
			// Closing saves the file in the current format, and the note survives.
			Form.Close();
			List<string> Loaded = new List<string>();
			DataFileTests.Open(MainForm.DataFile, "pw", Loaded);
			Assert.Equal(new[] { "Cat:Old:0", "Mail|alice|old note", "Success" }, Loaded);
		}

		[Fact]
		public void ChangedPasswordReencryptsItemsAndIsTheOnlyOneThatOpensTheFile()
		{
			MainForm Form = Start("old");
			NewItem(Form, 3, "Mail", "alice", "secret", "a note");
			// The answer for the second prompt, the new password, is set up inside the first one,
			// before that prompt's OK is clicked.
			Answer<LoginForm>(Current =>
			{
				Answer<LoginForm>(New =>
				{
					New.Pwd = "new";
					Click(New, "OKBtn");
				});
				Current.Pwd = "old";
				Click(Current, "OKBtn");
			});
			Call(Form, "OnToolsMenu", "ChangePwd");
			// Items re-encrypted with the new keys still show their plain values.
			Assert.Equal("alice", List(Form).Items[1].SubItems[1].Text);
			Form.Close();

			DataStore Keys = new DataStore();
			Keys.InitCrypto("new");
			byte[] Stored = null;
			DataStore Check = new DataStore();
			// This store is given no password, so it only reveals the hash stored in the file,
			// which must be the one derived from "new".
			Check.CheckPassword += (s, e) => Stored = e.Password;
			Check.LoadData(MainForm.DataFile);
			Assert.Equal(Keys.GetPasswordHash(), Stored);
			List<string> Loaded = new List<string>();
			DataFileTests.Open(MainForm.DataFile, "new", Loaded);
			Assert.Equal(new[] { "Cat:General:0", "Mail|alice|a note", "Success" }, Loaded);
		}

		[Fact]
		public void SavedOptionsAreAppliedAndKeptAndTheTimedLockAsksForThePassword()
		{
			MainForm Form = Start("pw");
			NewItem(Form, 3, "Mail", "alice", "secret", "");
			Answer<OptionForm>(Dlg =>
			{
				((CheckBox)Find(Dlg, "HidePwd")).Checked = true;
				((CheckBox)Find(Dlg, "TimedLock")).Checked = true;
				((ComboBox)Find(Dlg, "LockTime")).SelectedItem = "2";
				Click(Dlg, "OKBtn");
			});
			Call(Form, "OnToolsMenu", "Options");
			// Row 2 is Info2, "secret", which HidePwd keeps from showing.
			Assert.NotEqual("secret", List(Form).Items[2].SubItems[1].Text);
			Timer SecuTimer = Get<Timer>(Form, "SecuTimer");
			// LockTime is in minutes: "2" gives 2 × 60000 = 120000 milliseconds.
			Assert.Equal(2 * 60000, SecuTimer.Interval);

			bool ShownWhileLocked = true;
			Answer<LoginForm>(Dlg =>
			{
				ShownWhileLocked = Form.Visible;
				Dlg.Pwd = "pw";
				Click(Dlg, "OKBtn");
			});
			// Calling the tick handler directly triggers the lock. The window is hidden while the
			// password is asked and shown again after it.
			Call(Form, "SecuTimer_Tick", SecuTimer, EventArgs.Empty);
			Assert.False(ShownWhileLocked);
			Assert.True(Form.Visible);
			Form.Close();

			MainForm Next = Start("pw");
			// A second window reads the options saved to the test key when it starts.
			Assert.True(Get<bool>(Next, "bHidePwd"));
			Assert.True(Get<Timer>(Next, "SecuTimer").Enabled);
		}

		[Fact]
		public void FieldDescriptionsLabelTheViewAndGoIntoTheFile()
		{
			MainForm Form = Start("pw");
			NewItem(Form, 0, "Note", "one", "", "");
			Answer<FieldNameForm>(Dlg =>
			{
				Find(Dlg, "NameBox1").Text = "First";
				Click(Dlg, "CloseBtn");
			});
			Call(Form, "OnToolsMenu", "FieldDesc");
			// Row 1 is Info1 of the type 0 item, now labelled by the new name.
			Assert.Equal("First", List(Form).Items[1].Text);
			string[] Labels = null;
			Answer<ItemForm>(Edt =>
			{
				Labels = new[] { Find(Edt, "Descp").Text, Find(Edt, "Info1p").Text, Find(Edt, "Info7p").Text };
				Click(Edt, "CancelBtn");
			});
			Call(Form, "OnFileMenu", "Modify");
			// Only the named field changes; the others keep their built-in labels.
			Assert.Equal(new[] { "&Description:", "First", "Info &7:" }, Labels);

			// The names are already in the file while the window is still open.
			DataStore Back = DataFileTests.Open(MainForm.DataFile, "pw");
			Assert.Equal("First", ((ArrayList)Back.GetFieldDescriptions()["0"])[0]);
		}
	}
}
