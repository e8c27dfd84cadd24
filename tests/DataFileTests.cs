/*
 * Round-trips DataStore files through a temporary file whose random name is fixed per test
 * instance and which Dispose deletes. Open wires the password and load events so that a load
 * leaves a trace of categories, decrypted items and the load result. NewItem builds a record
 * encrypted with the store's keys, and the other test classes reuse both helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace PIFile.Tests
{
	public class DataFileTests : IDisposable
	{
		string FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");

		public void Dispose()
		{
			File.Delete(FileName);
		}

		/// <summary>
		/// With Pwd null, CheckPassword refuses the file. Loaded, when given, collects
		/// "Cat:name:icon" for each category, "desc|info1|note" for each item and lastly the
		/// LoadResult name, in the order the store raises them.
		/// </summary>
		internal static DataStore Open(string FileName, string Pwd, List<string> Loaded = null)
		{
			DataStore Store = new DataStore();
			Store.PromptPassword += (s, e) => e.Password = Pwd;
			Store.CheckPassword += (s, e) =>
			{
				e.CheckPassed = Pwd != null;
				e.Pwd = Pwd;
			};
			Store.LoadCategory += (s, e) => Loaded?.Add("Cat:" + e.Name + ":" + e.IconIndex);
			Store.LoadItem += (s, e) => Loaded?.Add(Store.DecryptString(e.AItem.Desc) + "|" +
				Store.DecryptString(e.AItem.Info1) + "|" + Store.DecryptString(e.AItem.GetInfoNote()));
			DataStore.LoadResult Result = Store.LoadData(FileName);
			Loaded?.Add(Result.ToString());
			return Store;
		}

		/// <summary>
		/// Each field is encrypted at its own fixed length, and the note's length in characters is
		/// passed alongside it. wType 3 is the type whose field descriptions the first test stores
		/// under "3".
		/// </summary>
		internal static DataItem NewItem(DataStore Store, string Desc, string Info1, string Note)
		{
			DataItem Item = new DataItem();
			Item.Desc = Store.EncryptString(Desc, DataItem.DescLen);
			Item.Info1 = Store.EncryptString(Info1, DataItem.InfoLen);
			Item.Info2 = Item.Info3 = Item.Info4 = Item.Info5 = Item.Info6 = Item.Info7 = Store.EncryptString("", DataItem.InfoLen);
			Item.SetInfoNote(Store.EncryptString(Note, DataItem.NoteLen), (short)Note.Length);
			Item.wType = 3;
			return Item;
		}

		[Fact]
		public void SavedFileLoadsBackWithItemsNotesAndFieldNames()
		{
			DataStore Store = Open(FileName, "pw");
			UltraTree Tree = new UltraTree();
			UltraTreeNode Cat = Tree.Nodes.Add("", "Logins");
			Cat.Override.NodeAppearance.Image = 4;
			// A description that fills its field has no terminating zero.
			string LongDesc = new string('d', DataItem.DescCharLen);
			Cat.Nodes.Add("", LongDesc).Tag = NewItem(Store, LongDesc, "alice", "the note");
			// Its icon is never set, so it reads back as icon 0.
			Tree.Nodes.Add("", "Empty");
			ArrayList Names = new ArrayList { "A", "B", "C", "D", "E", "F", "G" };
			Store.GetFieldDescriptions()["3"] = Names;
			Store.SaveData(Tree.Nodes);

			List<string> Loaded = new List<string>();
			DataStore Back = Open(FileName, "pw", Loaded);
			Assert.Equal(new[] { "Cat:Logins:4", LongDesc + "|alice|the note", "Cat:Empty:0", "Success" }, Loaded);
			Assert.Equal(Names, (ArrayList)Back.GetFieldDescriptions()["3"]);
			// Only the type that was given names comes back with a list.
			Assert.Null(Back.GetFieldDescriptions()["0"]);
		}

		[Fact]
		public void RefusedPasswordNewerVersionAndDamagedFileAreReported()
		{
			DataStore Store = Open(FileName, "pw");
			Store.SaveData(new UltraTree().Nodes);
			byte[] Hash = null;
			DataStore Refused = new DataStore();
			// No handler sets CheckPassed, so the file is refused, but the handler still sees the
			// hash stored in the file.
			Refused.CheckPassword += (s, e) => Hash = e.Password;
			Assert.Equal(DataStore.LoadResult.AuthenticationFailed, Refused.LoadData(FileName));
			Assert.Equal(Store.GetPasswordHash(), Hash);
			// A refused file is not overwritten by a later save.
			long Length = new FileInfo(FileName).Length;
			Refused.SaveData(new UltraTree().Nodes);
			Assert.Equal(Length, new FileInfo(FileName).Length);

			byte[] Data = File.ReadAllBytes(FileName);
			// Dropping the last two bytes makes the load fail with no category raised, so only the
			// result is recorded.
			File.WriteAllBytes(FileName, Data.Take(Data.Length - 2).ToArray());
			List<string> Loaded = new List<string>();
			Open(FileName, "pw", Loaded);
			Assert.Equal(new[] { "Failed" }, Loaded);
			// The untruncated bytes get a version one above the supported one in their first four
			// bytes, and this result comes from a store without any password handler.
			BitConverter.GetBytes(DataStore.iDataVersion + 1).CopyTo(Data, 0);
			File.WriteAllBytes(FileName, Data);
			Assert.Equal(DataStore.LoadResult.VersionNotSupported, new DataStore().LoadData(FileName));
		}

		[Fact]
		public void MissingFileAsksForNewPassword()
		{
			List<string> Loaded = new List<string>();
			// A missing file still goes through CheckPassword: it is refused when no password is
			// given and gives FileNotFound once one is.
			Open(FileName, null, Loaded);
			Assert.Equal(new[] { "AuthenticationFailed" }, Loaded);
			Loaded.Clear();
			Open(FileName, "new", Loaded);
			Assert.Equal(new[] { "FileNotFound" }, Loaded);
		}

		[Fact]
		public void CloneKeepsNote()
		{
			DataStore Store = Open(FileName, "pw");
			DataItem Copy = NewItem(Store, "Visa", "4111", "pin hint").Clone();
			// "pin hint" has 8 characters, the length handed to SetInfoNote.
			Assert.Equal(8, Copy.GetNoteLength());
			Assert.Equal("pin hint", Store.DecryptString(Copy.GetInfoNote()));
		}
	}
}
