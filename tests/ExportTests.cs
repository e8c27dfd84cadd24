/*
 * Exports a tree to XML and imports it back, with the XmlEncode option written under a test
 * registry key that Dispose removes along with the file. Text turns a category and its items, with
 * fields decrypted, into one string, so the two trees are compared as sequences of such strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using Xunit;

namespace PIFile.Tests
{
	public class ExportTests : IDisposable
	{
		string FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		public ExportTests()
		{
			// Pointing the options at a test key means the settings under the usual path are
			// neither read nor changed.
			OptionForm.RegPath = @"Software\PIFile.Tests";
		}

		public void Dispose()
		{
			File.Delete(FileName);
			Registry.CurrentUser.DeleteSubKeyTree(OptionForm.RegPath, false);
		}

		static string Text(DataStore Store, UltraTreeNode Cat)
		{
			return Cat.Text + ":" + Cat.Override.NodeAppearance.Image + string.Concat(Cat.Nodes.Cast<UltraTreeNode>().Select(n =>
			{
				DataItem Item = (DataItem)n.Tag;
				return "|" + n.Text + "," + Item.wType + "," + Item.wIcon + "," + Store.DecryptString(Item.Desc) + "," +
					Store.DecryptString(Item.Info1) + "," + Store.DecryptString(Item.GetInfoNote()) + "," + Item.GetNoteLength();
			}));
		}

		/// <summary>
		/// The first byte shows the encoding: 0x3C is the '&lt;' of a file without a byte order
		/// mark, and 0xFF starts the UTF-16 little-endian mark.
		/// </summary>
		[Theory]
		[InlineData("(Default)", 0x3C)]
		[InlineData("UTF-16", 0xFF)]
		public void ExportThenImportGivesBackCategoriesAndItems(string Encoding, int FirstByte)
		{
			Registry.CurrentUser.CreateSubKey(OptionForm.RegPath).SetValue("XmlEncode", Encoding);
			DataStore Store = new DataStore();
			Store.InitCrypto("pw");
			UltraTree Tree = new UltraTree();
			// Non-ASCII letters and the XML special characters &, < and > must survive escaping.
			UltraTreeNode Cat = Tree.Nodes.Add("", "Cärds & <more>");
			Cat.Override.NodeAppearance.Image = 5;
			DataItem Item = DataFileTests.NewItem(Store, "Visa", "4111", "pin ü");
			Item.wIcon = 2;
			Cat.Nodes.Add("", "Visa").Tag = Item;
			// Setting the image to 0 makes Text print 0 here instead of the empty string a null
			// image gives.
			Tree.Nodes.Add("", "Empty").Override.NodeAppearance.Image = 0;

			new TextExport().ToXml(FileName, Tree.Nodes, Store);
			Assert.Equal(FirstByte, File.ReadAllBytes(FileName)[0]);
			UltraTree Back = new UltraTree();
			Assert.True(new TextImport(11).ImportData(FileName, Store, Back.Nodes));
			Assert.Equal(Tree.Nodes.Cast<UltraTreeNode>().Select(c => Text(Store, c)), Back.Nodes.Cast<UltraTreeNode>().Select(c => Text(Store, c)));
			// An imported category takes pasted items and can be renamed, as a loaded one does.
			Assert.True(Back.Nodes[0].AllowPasteResolved);
			Assert.False(Back.Nodes[0].AllowCutResolved);
		}

		[Fact]
		public void ImportRefusesARootWithoutVersion()
		{
			File.WriteAllText(FileName, "<PIFileItems><Category Name=\"A\" Icon=\"0\" /></PIFileItems>");
			string Shown = null;
			// The error box is answered with OK, and its text is kept for the check below.
			Ui.AnswerMessage(DialogResult.OK, Text => Shown = Text);
			UltraTree Tree = new UltraTree();
			Assert.False(new TextImport(11).ImportData(FileName, new DataStore(), Tree.Nodes));
			Assert.Equal(new AppRes().GetString("BadXmlFormat"), Shown);
			// The refused file adds no node.
			Assert.Equal(0, Tree.Nodes.Count);
		}
	}
}
