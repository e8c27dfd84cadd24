namespace PIFile
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinToolbars;

	/// <summary>
	/// The main application form class.
	/// </summary>
	internal partial class MainForm : Form
	{
		UltraToolbarsManager BarMgr;
		Panel MainForm_Fill_Panel;
		UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
		UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
		UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
		UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
		Infragistics.Win.UltraWinStatusBar.UltraStatusBar MainStat;
		UltraTree MainTree;
		Splitter splitter1;
		ListView MainList;
		Splitter splitter2;
		TextBox NoteBox;
		ColumnHeader Col1;
		ColumnHeader Col2;
		Timer SecuTimer;
		ImageList TreeIm;
		IContainer components;

		DataStore MainData;
		UltraTreeNode CurParent;
		bool bHidePwd;
		bool bTimedLock;
		DataItem ClipItem;
		UltraTreeNode DragItem;

		/// <summary>
		/// The data file, in the user's application-data folder.
		/// </summary>
		internal static String DataFile = System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PIFile", "PIFile.dat");

		/// <summary>
		/// Class constructor.
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This function responds to a file menu command. Called from BarMgr_ToolClick().
		/// </summary>
		/// <param name="Key">The tool key.</param>
		void OnFileMenu(String Key)
		{
			if (String.CompareOrdinal(Key, "Exit") == 0)
			{
				Close();
			}
			else if (String.CompareOrdinal(Key, "NewItem") == 0)
			{
				ItemForm Edt;

				Edt = new ItemForm(MainData, null);
				if (Edt.ShowDialog(this) != DialogResult.Cancel)
				{
					// The selected node may be an item, so its parent category is used instead;
					// items are only ever added directly under a category.
					UltraTreeNode ParentNode = MainTree.SelectedNodes[0];

					if (ParentNode.Tag != null)
					{
						ParentNode = ParentNode.Parent;
					}
					// The tree shows decrypted text, while the DataItem keeps its fields
					// encrypted; the node text is derived from Desc each time the item is saved.
					UltraTreeNode tNode = ParentNode.Nodes.Add(String.Empty, MainData.DecryptString(Edt.GetItem().Desc));
					tNode.Override.NodeAppearance.Image = Edt.GetItem().wIcon;
					// Item nodes cannot be renamed in place, can be cut, and never accept a paste,
					// so an item cannot become the parent of another item.
					tNode.Override.LabelEdit = DefaultableBoolean.False;
					tNode.Override.AllowCut = DefaultableBoolean.True;
					tNode.Override.AllowCopy = DefaultableBoolean.False;
					tNode.Override.AllowPaste = DefaultableBoolean.False;
					tNode.Tag = Edt.GetItem();
					tNode.Selected = true;
					tNode.BringIntoView();
					MainTree.ActiveNode = tNode;
					// Every change to the tree is followed by a full save of all nodes, so the
					// stored data always mirrors the tree.
					MainData.SaveData(MainTree.Nodes);
				}
			}
			else if (String.CompareOrdinal(Key, "Modify") == 0)
			{
				if (MainTree.SelectedNodes.Count != 0)
				{
					UltraTreeNode Item = MainTree.SelectedNodes[0];
					// A node with no Tag is a category; a node whose Tag holds a DataItem is a
					// record.
					if (Item.Tag == null)
					{
						CateForm Cat = new CateForm();
						Cat.CateName = Item.Text;
						// The category icon is stored as an image index in the node appearance, so
						// it is read back as an integer.
						Cat.iIcon = Convert.ToInt32(Item.Override.NodeAppearance.Image);
						if (Cat.ShowDialog(this) != DialogResult.Cancel)
						{
							Item.Text = Cat.CateName;
							Item.Override.NodeAppearance.Image = Cat.iIcon;
						}
						else
						{
							return;
						}
					}
					else
					{
						ItemForm Edt = new ItemForm(MainData, (DataItem)Item.Tag);
						if (Edt.ShowDialog(this) == DialogResult.Cancel)
						{
							return;
						}
						Item.Text = MainData.DecryptString(Edt.GetItem().Desc);
						Item.Override.NodeAppearance.Image = Edt.GetItem().wIcon;
						LoadItem(Item);
					}
					MainData.SaveData(MainTree.Nodes);
				}
			}
			else if (String.CompareOrdinal(Key, "NewCate") == 0)
			{
				CateForm Cat = new CateForm();
				if (Cat.ShowDialog(this) != DialogResult.Cancel)
				{
					UltraTreeNode tNode = MainTree.Nodes.Add(String.Empty, Cat.CateName);
					tNode.Override.NodeAppearance.Image = Cat.iIcon;
					tNode.Override.LabelEdit = DefaultableBoolean.True;
					tNode.Selected = true;
					tNode.BringIntoView();
					MainTree.ActiveNode = tNode;
					MainData.SaveData(MainTree.Nodes);
				}
			}
			else if (String.CompareOrdinal(Key, "Del") == 0)
			{
				AppRes AppResHelper = new AppRes();
				UltraTreeNode Item = MainTree.SelectedNodes[0];
				if (Item.Tag == null)
				{
					// At least one category must remain, because new items need a category to live
					// under.
					if (MainTree.Nodes.Count == 1)
					{
						MessageBox.Show(AppResHelper.GetString("CantDelOne"), Application.SafeTopLevelCaptionFormat,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						if (MessageBox.Show(AppResHelper.GetString("AskDelCate"), Application.SafeTopLevelCaptionFormat,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2) != DialogResult.No)
						{
							// Each child item is cleared before its category node is removed; this
							// loop assumes every child of a category carries a DataItem.
							foreach (UltraTreeNode Node in Item.Nodes)
							{
								((DataItem)Node.Tag).Clear();
							}
							// Selection moves to the previous visible node before removal, or to the
							// next category when the first is removed, so the tree keeps a selected
							// node for later commands.
							if (Item.PrevVisibleNode != null)
							{
								Item.PrevVisibleNode.Selected = true;
							}
							else
							{
								MainTree.Nodes[1].Selected = true;
							}
							MainTree.Nodes.Remove(Item);
						}
					}
				}
				else
				{
					if (MessageBox.Show(AppResHelper.GetString("AskDelItem"), Application.SafeTopLevelCaptionFormat,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) != DialogResult.No)
					{
						UltraTreeNode ParentNode;

						((DataItem)Item.Tag).Clear();
						ParentNode = Item.Parent;
						if (Item.PrevVisibleNode != null)
						{
							Item.PrevVisibleNode.Selected = true;
						}
						else
						{
							// With no previous visible node, the parent category is selected
							// instead.
							ParentNode.Selected = true;
						}
						ParentNode.Nodes.Remove(Item);
					}
				}
			}
			else if (String.Compare(Key, "Export") == 0)
			{
				AppRes AppResHelper = new AppRes();

				// Export writes the records out in readable form, so the user must confirm a
				// warning first; Cancel is the default button.
				if (MessageBox.Show(AppResHelper.GetString("WarnExport"), Application.SafeTopLevelCaptionFormat,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2) != DialogResult.Cancel)
				{
					SaveFileDialog SaveFile = new SaveFileDialog();
					SaveFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
					SaveFile.DefaultExt = "xml";
					SaveFile.Filter = AppResHelper.GetString("XmlFilter");
					if (SaveFile.ShowDialog(this) != DialogResult.Cancel)
					{
						new TextExport().ToXml(SaveFile.FileName, MainTree.Nodes, MainData);
					}
				}
			}
			else if (String.Compare(Key, "Import") == 0)
			{
				AppRes AppResHelper = new AppRes();
				OpenFileDialog OpenFile = new OpenFileDialog();

				OpenFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				OpenFile.DefaultExt = "xml";
				OpenFile.Filter = AppResHelper.GetString("XmlFilter");
				if (OpenFile.ShowDialog(this) != DialogResult.Cancel)
				{
					Cursor.Current = Cursors.WaitCursor;
					this.Update();
					// The importer is given the current image count, presumably so it can check
					// icon indexes against the images that exist.
					TextImport MyImport = new TextImport(TreeIm.Images.Count);
					MyImport.ImportData(OpenFile.FileName, MainData, MainTree.Nodes);
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// This function responds to a view menu command. Called from BarMgr_ToolClick().
		/// </summary>
		/// <param name="Key">The tool key.</param>
		void OnViewMenu(String Key)
		{
			if (String.CompareOrdinal(Key, "ExpandAll") == 0)
			{
				MainTree.ExpandAll();
			}
			else if (String.CompareOrdinal(Key, "CollapseAll") == 0)
			{
				MainTree.CollapseAll();
			}
		}

		/// <summary>
		/// This function responds to a tools menu command. Called from BarMgr_ToolClick().
		/// </summary>
		/// <param name="Key">The tool key.</param>
		void OnToolsMenu(String Key)
		{
			if (String.CompareOrdinal(Key, "Options") == 0)
			{
				if (new OptionForm().ShowDialog(this) == DialogResult.OK)
				{
					ApplyOptions();
					if (MainTree.SelectedNodes.Count != 0)
					{
						LoadItem(MainTree.SelectedNodes[0]);
					}
				}
			}
			else if (String.CompareOrdinal(Key, "FieldDesc") == 0)
			{
				FieldNameForm Dlg = new FieldNameForm();

				// The dialog edits the store's own table, so the names go into the data file with
				// the next save.
				Dlg.FieldDescs = MainData.GetFieldDescriptions();
				Dlg.ShowDialog(this);
				MainData.SaveData(MainTree.Nodes);
				if (MainTree.SelectedNodes.Count != 0)
				{
					LoadItem(MainTree.SelectedNodes[0]);
				}
			}
			else if (String.CompareOrdinal(Key, "ChangePwd") == 0)
			{
				LoginForm Dlg = new LoginForm(DataStore.iDataVersion);

				// The current password is asked first, then the new one.
				Dlg.CheckData = MainData.GetPasswordHash();
				if (Dlg.ShowDialog(this) != DialogResult.OK)
				{
					Dlg.Dispose();
					return;
				}
				Dlg.Dispose();
				Dlg = new LoginForm(DataStore.iDataVersion);
				if (Dlg.ShowDialog(this) != DialogResult.OK)
				{
					Dlg.Dispose();
					return;
				}
				DataStore NewData = new DataStore();
				NewData.InitCrypto(Dlg.Pwd);
				foreach (UltraTreeNode Node in MainTree.Nodes)
				{
					ProcessItems(MainData, NewData, Node);
				}
				NewData.Close();
				MainData.InitCrypto(Dlg.Pwd);
				Dlg.Pwd = String.Empty;
				Dlg.Dispose();
				MainData.SaveData(MainTree.Nodes);
			}
		}

		/// <summary>
		/// This function applies the saved options: the password mask and the timed lock.
		/// </summary>
		void ApplyOptions()
		{
			bHidePwd = Convert.ToBoolean(OptionForm.GetSetting("HidePwd", 0));
			bTimedLock = Convert.ToBoolean(OptionForm.GetSetting("TimedLock", 0));
			SecuTimer.Interval = Convert.ToInt32(OptionForm.GetSetting("LockTime", "5")) * 60000;
			SecuTimer.Enabled = bTimedLock;
		}

		/// <summary>
		/// This function responds to a help menu command. Called from BarMgr_ToolClick().
		/// </summary>
		/// <param name="Key">The tool key.</param>
		void OnHelpMenu(String Key)
		{
			System.Diagnostics.Process SInfo = null;
			System.Diagnostics.Process Starter = null;

			if (String.CompareOrdinal(Key, "About") == 0)
			{
				AboutDlg AboutBox = new AboutDlg();

				AboutBox.ShowDialog(this);
			}
			else if (String.CompareOrdinal(Key, "HelpContent") == 0)
			{
				System.Text.StringBuilder HelpFile = new System.Text.StringBuilder(Application.StartupPath);
				HelpFile.Append("\\PIFile.chm");
				Help.ShowHelp(this, HelpFile.ToString(), "PIFile.chm::/Overview.html");
			}
			else if (String.CompareOrdinal(Key, "HelpKeys") == 0)
			{
				System.Text.StringBuilder HelpFile = new System.Text.StringBuilder(Application.StartupPath);
				HelpFile.Append("\\PIFile.chm");
				Help.ShowHelp(this, HelpFile.ToString(), "PIFile.chm::/Shortcuts.html");
			}
			else if (String.CompareOrdinal(Key, "Website") == 0)
			{
				try
				{
					try
					{
						Starter = System.Diagnostics.Process.Start("http://www.vendor.example");
					}
					catch (Exception Err)
					{
						MessageBox.Show(Err.Message, Application.SafeTopLevelCaptionFormat,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				finally
				{
					if (Starter != null)
					{
						Starter.Close();
					}
				}
			}
			else if (String.CompareOrdinal(Key, "SupportInfo") == 0)
			{
				try
				{
					try
					{
						SInfo = System.Diagnostics.Process.Start("http://www.vendor.example?name=SupportInfo.html");
					}
					catch (Exception Err)
					{
						MessageBox.Show(Err.Message, Application.SafeTopLevelCaptionFormat,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				finally
				{
					if (SInfo != null)
					{
						SInfo.Close();
					}
				}
			}
		}

		/// <summary>
		/// This function responds to a popup menu command. Called from BarMgr_ToolClick().
		/// </summary>
		/// <param name="Key">The tool key.</param>
		void OnPopupMenu(String Key)
		{
			if (String.Compare(Key, "CopyValue") == 0)
			{
				if (MainList.SelectedItems.Count != 0)
				{
					Clipboard.SetDataObject(MainList.SelectedItems[0].SubItems[1].Text);
				}
			}
			else if (String.Compare(Key, "MakeCopy") == 0)
			{
				UltraTreeNode CopyNode;

				// Copying a category creates an empty category with the chosen name and icon; its
				// items are not copied.
				if (MainTree.SelectedNodes[0].Tag == null)
				{
					CopyNode = new UltraTreeNode();
					CateForm Cat = new CateForm();
					Cat.CateName = MainTree.SelectedNodes[0].Text;
					Cat.iIcon = Convert.ToInt32(MainTree.SelectedNodes[0].Override.NodeAppearance.Image);
					if (Cat.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					CopyNode.Text = Cat.CateName;
					CopyNode.Override.NodeAppearance.Image = Cat.iIcon;
					MainTree.Nodes.Add(CopyNode);
				}
				else
				{
					CopyNode = (UltraTreeNode)MainTree.SelectedNodes[0].Clone();
					// The item is cloned before editing so that cancelling the dialog leaves the
					// original record untouched.
					ItemForm Edt = new ItemForm(MainData, ((DataItem)CopyNode.Tag).Clone());
					if (Edt.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					CopyNode.Text = MainData.DecryptString(Edt.GetItem().Desc);
					CopyNode.Override.NodeAppearance.Image = Edt.GetItem().wIcon;
					CopyNode.Tag = Edt.GetItem();
					// The copy is added next to the original under the same category.
					MainTree.SelectedNodes[0].Parent.Nodes.Add(CopyNode);
				}
				CopyNode.Selected = true;
				MainTree.ActiveNode = CopyNode;
				CopyNode.BringIntoView();
				LoadItem(CopyNode);
			}
			else if (String.Compare(Key, "Cut") == 0)
			{
				MainTree.CutSelectedNodes();
			}
			else if (String.Compare(Key, "Paste") == 0)
			{
				MainTree.PasteNodes();
			}
		}

		/// <summary>
		/// This function loads the item text in the tree nodes into the editing controls.
		/// </summary>
		/// <param name="Node">The tree node to display.</param>
		void LoadItem(UltraTreeNode Node)
		{
			DataItem Item;
			ListViewItem lvItem;
			String ftname = null;
			int i;

			MainList.Items.Clear();
			NoteBox.Clear();
			AppRes AppResHelper = new AppRes();

			// Check if category
			if (Node.Tag == null)
			{
				System.Text.StringBuilder Disp = new System.Text.StringBuilder();

				Disp.AppendFormat(AppResHelper.GetString("NumItems"), Node.Nodes.Count);
				lvItem = new ListViewItem();
				lvItem.Text = Disp.ToString();
				MainList.Items.Add(lvItem);
			}
			else
			{
				Item = (DataItem)Node.Tag;

				Hashtable htCustDescs = MainData.GetFieldDescriptions();
				// Field labels come from built-in resources unless the data file defines custom
				// descriptions for this item type.
				if (htCustDescs[Item.wType.ToString()] == null)
				{
					switch (Item.wType)
					{
						case 0:
							// Resource names are built as prefix plus field index, for example
							// "Credit3" for type 1, field 3.
							ftname = "Gen";
							break;
						case 1:
							ftname = "Credit";
							break;
						case 2:
							ftname = "Per";
							break;
						case 3:
							ftname = "Login";
							break;
						case 4:
							ftname = "Acct";
							break;
					}

					// Every item type has exactly eight labelled fields, Desc plus Info1 to Info7,
					// and the indexed assignments below rely on that count.
					for (i = 0; i < Module.NumLabels; ++i)
					{
						String rName = ftname + Convert.ToString(i);
						lvItem = new ListViewItem();
						lvItem.Text = AppResHelper.GetString(rName).Replace("&", "");
						MainList.Items.Add(lvItem);
					} // End of for
				}
				else
				{
					// With custom descriptions the first row still uses the general description
					// label, and the custom list supplies the remaining rows; that list must hold
					// at least seven entries, or the indexed rows below will not exist.
					lvItem = new ListViewItem();
					lvItem.Text = AppResHelper.GetString("Gen0").Replace("&", "");
					MainList.Items.Add(lvItem);

					foreach (String oCustField in ((ArrayList)htCustDescs[Item.wType.ToString()]))
					{
						lvItem = new ListViewItem();
						lvItem.Text = oCustField.Replace("&", "");
						MainList.Items.Add(lvItem);
					}
				}

				MainList.Items[0].SubItems.Add(MainData.DecryptString(Item.Desc));
				MainList.Items[1].SubItems.Add(MainData.DecryptString(Item.Info1));
				if (bHidePwd)
				{
					ushort PwdChar;
					String PwdString;

					// Older Windows 9x platforms use an asterisk, while other platforms use a
					// solid circle character.
					if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
					{
						PwdChar = 42;
					}
					else
					{
						PwdChar = 0x25cf;
					}
					// The mask is always sixteen characters long, so it does not reveal the length
					// of the password.
					PwdString = String.Empty.PadRight(16, (char)PwdChar);
					MainList.Items[2].SubItems.Add(PwdString);
				}
				else
				{
					MainList.Items[2].SubItems.Add(MainData.DecryptString(Item.Info2));
				}
				MainList.Items[3].SubItems.Add(MainData.DecryptString(Item.Info3));
				MainList.Items[4].SubItems.Add(MainData.DecryptString(Item.Info4));
				MainList.Items[5].SubItems.Add(MainData.DecryptString(Item.Info5));
				MainList.Items[6].SubItems.Add(MainData.DecryptString(Item.Info6));
				MainList.Items[7].SubItems.Add(MainData.DecryptString(Item.Info7));

				lvItem = new ListViewItem();
				lvItem.Text = AppResHelper.GetString("ModDate");
				lvItem.SubItems.Add(Item.ModifyDate.ToString("F"));
				MainList.Items.Add(lvItem);
				if (Item.GetNoteLength() > 0)
				{
					NoteBox.Text = MainData.DecryptString(Item.GetInfoNote());
				}
			}
		}

		/// <summary>
		/// Handler for the check password event.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void OnCheckPassword(Object sender, CheckPasswordEventArgs e)
		{
			LoginForm Dlg = new LoginForm(e.Version);

			Dlg.ShowInTaskbar = true;
			Dlg.StartPosition = FormStartPosition.CenterScreen;
			Dlg.CheckData = e.Password;
			if (Dlg.ShowDialog(this) == DialogResult.OK)
			{
				e.CheckPassed = true;
				e.Pwd = Dlg.Pwd;
				// The password is handed to the event args and then cleared from the dialog so the
				// dialog no longer holds it.
				Dlg.Pwd = String.Empty;
			}
			Dlg.Dispose();
		}

		/// <summary>
		/// Handler for the prompt password event: asks for the password of a new data file.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void OnPromptPassword(Object sender, PromptPasswordEventArgs e)
		{
			LoginForm Dlg = new LoginForm(DataStore.iDataVersion);

			Dlg.ShowInTaskbar = true;
			Dlg.StartPosition = FormStartPosition.CenterScreen;
			if (Dlg.ShowDialog(this) == DialogResult.OK)
			{
				e.Password = Dlg.Pwd;
				Dlg.Pwd = String.Empty;
			}
			Dlg.Dispose();
		}

		/// <summary>
		/// Handler for the load category event.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void OnLoadCategory(Object sender, CategoryEventArgs e)
		{
			// Categories arrive before their items; CurParent records the latest category so that
			// OnLoadItem can attach items to it.
			CurParent = MainTree.Nodes.Add(String.Empty, e.Name);
			CurParent.Override.NodeAppearance.Image = e.IconIndex;
			CurParent.Override.LabelEdit = DefaultableBoolean.True;
			// Categories cannot be cut, but they do accept pasted items.
			CurParent.Override.AllowCut = DefaultableBoolean.False;
			CurParent.Override.AllowCopy = DefaultableBoolean.False;
			CurParent.Override.AllowPaste = DefaultableBoolean.True;
		}

		/// <summary>
		/// Handler for the load item event.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void OnLoadItem(Object sender, ItemEventArgs e)
		{
			UltraTreeNode tNode;

			String NodeText = MainData.DecryptString(e.AItem.Desc);
			tNode = CurParent.Nodes.Add(String.Empty, NodeText);
			tNode.Override.NodeAppearance.Image = e.AItem.wIcon;
			tNode.Override.LabelEdit = DefaultableBoolean.False;
			tNode.Override.AllowCut = DefaultableBoolean.True;
			tNode.Override.AllowCopy = DefaultableBoolean.False;
			tNode.Override.AllowPaste = DefaultableBoolean.False;
			tNode.Tag = e.AItem;
		}

		/// <summary>
		/// This function processes the data items for changed encryption key.
		/// </summary>
		/// <param name="CurObj">The current DataStore object.</param>
		/// <param name="NewObj">The new DataStore object.</param>
		/// <param name="Parent">The parent node to process.</param>
		void ProcessItems(DataStore CurObj, DataStore NewObj, UltraTreeNode Parent)
		{
			DataItem Item;
			String NoteText;

			// Each field is decrypted with the old store and re-encrypted with the new one; the
			// length limits match the DataItem field sizes.
			foreach (UltraTreeNode Node in Parent.Nodes)
			{
				String Text;

				Item = (DataItem)Node.Tag;
				Text = CurObj.DecryptString(Item.Desc);
				Item.Desc = NewObj.EncryptString(Text, DataItem.DescLen);
				Text = CurObj.DecryptString(Item.Info1);
				Item.Info1 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info2);
				Item.Info2 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info3);
				Item.Info3 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info4);
				Item.Info4 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info5);
				Item.Info5 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info6);
				Item.Info6 = NewObj.EncryptString(Text, DataItem.InfoLen);
				Text = CurObj.DecryptString(Item.Info7);
				Item.Info7 = NewObj.EncryptString(Text, DataItem.InfoLen);

				if (Item.GetNoteLength() > 0)
				{
					NoteText = CurObj.DecryptString(Item.GetInfoNote());
				}
				else
				{
					NoteText = String.Empty;
				}
				// The note is always rewritten, even when it is empty, so its stored length
				// matches the new encryption.
				Item.SetInfoNote(NewObj.EncryptString(NoteText, DataItem.NoteLen), (short)NoteText.Length);
			}
		}

		/// <summary>
		/// This function opens the data file, or creates it with one category, when the window
		/// loads.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainForm_Load(Object sender, System.EventArgs e)
		{
			AppRes AppResHelper = new AppRes();
			String ErrKey = null;

			ApplyOptions();
			MainData = new DataStore();
			MainData.CheckPassword += new DataStore.CheckPasswordEventHandler(OnCheckPassword);
			MainData.PromptPassword += new DataStore.PromptPasswordEventHandler(OnPromptPassword);
			MainData.LoadCategory += new DataStore.LoadCategoryEventHandler(OnLoadCategory);
			MainData.LoadItem += new DataStore.LoadItemEventHandler(OnLoadItem);
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(DataFile));
			switch (MainData.LoadData(DataFile))
			{
				case DataStore.LoadResult.FileNotFound:
					CategoryEventArgs Cate = new CategoryEventArgs();
					Cate.Name = AppResHelper.GetString("DefCate");
					OnLoadCategory(this, Cate);
					MainData.SaveData(MainTree.Nodes);
					break;
				case DataStore.LoadResult.AuthenticationFailed:
					ErrKey = "AuthFailed";
					break;
				case DataStore.LoadResult.Failed:
					ErrKey = "LoadFailed";
					break;
				case DataStore.LoadResult.VersionNotSupported:
					ErrKey = "BadVersion";
					break;
			}
			if (ErrKey != null)
			{
				MessageBox.Show(AppResHelper.GetString(ErrKey), Application.SafeTopLevelCaptionFormat,
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Close();
				return;
			}
			MainTree.Nodes[0].Selected = true;
			MainTree.ActiveNode = MainTree.Nodes[0];
			MainTree.Nodes[0].BringIntoView();
		}

		/// <summary>
		/// This function saves the tree and closes the store when the window closes.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainForm_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (MainData != null)
			{
				MainData.SaveData(MainTree.Nodes);
				MainData.Close();
			}
		}

		/// <summary>
		/// This function locks the window after the chosen idle time until the password is given
		/// again; Cancel closes the program.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void SecuTimer_Tick(Object sender, System.EventArgs e)
		{
			// Input restarts the timer whatever the options say, so the option is checked here.
			SecuTimer.Stop();
			if (!bTimedLock)
			{
				return;
			}
			Hide();
			LoginForm Dlg = new LoginForm(DataStore.iDataVersion);
			Dlg.ShowInTaskbar = true;
			Dlg.StartPosition = FormStartPosition.CenterScreen;
			Dlg.CheckData = MainData.GetPasswordHash();
			if (Dlg.ShowDialog() == DialogResult.OK)
			{
				Dlg.Pwd = String.Empty;
				Show();
				SecuTimer.Start();
			}
			else
			{
				Close();
			}
			Dlg.Dispose();
		}

		/// <summary>
		/// This function is called first when the message loop receives a message; it restarts the
		/// security timer and passes the message on to the base class.
		/// </summary>
		/// <param name="m">A Message from the message loop.</param>
		/// <returns>The result of the base class processing.</returns>
		public override bool PreProcessMessage(ref Message m)
		{
			// Restarting the timer on every preprocessed message means it only expires after a
			// period with no input.
			SecuTimer.Stop();
			SecuTimer.Start();

			return base.PreProcessMessage(ref m);
		}

		/// <summary>
		/// This function responds to UltraWinToolbars ToolClick events.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void BarMgr_ToolClick(Object sender, ToolClickEventArgs e)
		{
			// The timer is paused while a command runs so that a long dialog does not trigger the
			// security timeout.
			SecuTimer.Stop();

			// Each handler checks the key itself, so one key can be sent to every menu handler in
			// turn.
			this.OnFileMenu(e.Tool.Key);
			this.OnViewMenu(e.Tool.Key);
			this.OnToolsMenu(e.Tool.Key);
			this.OnHelpMenu(e.Tool.Key);
			this.OnPopupMenu(e.Tool.Key);

			SecuTimer.Start();
		}

		/// <summary>
		/// This function responds to item selection - loads item text into the edit controls.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_AfterSelect(Object sender, SelectEventArgs e)
		{
			SecuTimer.Stop();
			SecuTimer.Start();
			if (e.NewSelections.Count > 0)
			{
				LoadItem(e.NewSelections[0]);
			}
		}

		/// <summary>
		/// This function ensures that main categories are not reparented.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_BeforePaste(Object sender, BeforePasteEventArgs e)
		{
			// A paste is refused when the target is an item, so items can only be pasted into a
			// category.
			if (e.ParentNode.Tag != null)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// This function handles item selection by mouse click.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainList_Click(Object sender, System.EventArgs e)
		{
			SecuTimer.Stop();
			SecuTimer.Start();
		}

		/// <summary>
		/// This function responds to the double click event and displays the category or item dialog
		/// for modification.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_DoubleClick(Object sender, System.EventArgs e)
		{
			SecuTimer.Stop();
			OnFileMenu("Modify");
			SecuTimer.Start();
		}

		/// <summary>
		/// This function sets the cut item text if a cut operation was successful.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_AfterPaste(Object sender, AfterPasteEventArgs e)
		{
			// The pasted node is a copy without the record, so the DataItem saved in BeforeCut is
			// attached to it here.
			e.Nodes[0].Tag = ClipItem;
			e.Nodes[0].BringIntoView();
			MainTree.ActiveNode = e.Nodes[0];
			e.SelectPastedNodes = true;
			// The clipboard is emptied and ClipItem is reset, so the same cut cannot be pasted
			// twice.
			Clipboard.SetDataObject(String.Empty);
			ClipItem = null;
		}

		/// <summary>
		/// This function saves the item text before a cut operation.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_BeforeCut(Object sender, BeforeCutEventArgs e)
		{
			ClipItem = (DataItem)e.Nodes[0].Tag;
		}

		/// <summary>
		/// This function responds to Selection drag start event by initiating the drag and drop operation.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_SelectionDragStart(Object sender, System.EventArgs e)
		{
			DragItem = MainTree.ActiveNode;
			// Only items can be dragged; categories stay at the top level.
			if (DragItem.Tag != null)
			{
				MainTree.DoDragDrop(DragItem, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// This function responds to QueryContinueDrag event which is used to cancel the drag and drop
		/// operation.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_QueryContinueDrag(Object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed)
			{
				e.Action = DragAction.Cancel;
				DragItem.Selected = true;
				MainTree.ActiveNode = DragItem;
			}
		}

		/// <summary>
		/// This function responds to the drag and drop "DragOver" event and determines if the cursor is
		/// over a valid data item node to allow dropping.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_DragOver(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			UltraTreeNode tNode;	// ultra node
			Point ps;				// client point
			Point p;				// screen point

			p = new Point(e.X, e.Y);
			ps = MainTree.PointToClient(p);
			tNode = MainTree.GetNodeFromPoint(ps);
			if (tNode != null)
			{
				// The node under the cursor is selected while dragging, and DragDrop uses that
				// selection as the drop target.
				tNode.Selected = true;
				MainTree.ActiveNode = tNode;
			}
			if (tNode == null)
			{
				// Not over a valid client area thing
				e.Effect = DragDropEffects.None;
				return;
			}
			// Drops onto item nodes are refused; only a category can take the dragged item.
			if (tNode.Tag != null)
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// This function responds to the drag and drop "DragDrop" event and performs reparenting
		/// using the Reposition method.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_DragDrop(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			UltraTreeNode tNode;

			// If no node is selected then simply select the item
			if (MainTree.SelectedNodes.Count == 0)
			{
				DragItem.Selected = true;
				MainTree.ActiveNode = DragItem;
				return;
			}
			tNode = MainTree.SelectedNodes[0];
			// The dragged item is moved into the selected category, which DragOver allowed only
			// when it is a category.
			DragItem.Reposition(tNode.Nodes);
			DragItem.Selected = true;
			DragItem.BringIntoView();
			MainTree.ActiveNode = DragItem;
			DragItem = null;
		}

		/// <summary>
		/// This function responds to the tree view "MouseDown" event to set the selected node for
		/// popup menus.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void MainTree_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SecuTimer.Stop();
			SecuTimer.Start();
			if (e.Button == MouseButtons.Right)
			{
				UltraTreeNode tNode;
				Point p;

				p = new Point(e.X, e.Y);
				// Mouse coordinates here are already in client space, unlike the screen
				// coordinates used in DragOver.
				tNode = MainTree.GetNodeFromPoint(p);
				if (tNode != null)
				{
					tNode.Selected = true;
					MainTree.ActiveNode = tNode;
				}
			}
		}

		/// <summary>
		/// This function responds to the BarMgr.BeforeToolDropdown events to set popup menu tool
		/// properties just before they are dropped down.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		void BarMgr_BeforeToolDropdown(Object sender, BeforeToolDropdownEventArgs e)
		{
			if (String.CompareOrdinal(e.Tool.Key, "TreePopup") == 0)
			{
				UltraTreeNode Item;
				bool bCut;
				bool bPaste;

				Item = MainTree.SelectedNodes[0];
				// If node is not category and the clipboard for cutting is empty, then allow cut operation
				if (Item.AllowCutResolved == true && ClipItem == null)
				{
					bCut = true;
				}
				else
				{
					bCut = false;
				}
				BarMgr.Tools["Cut"].SharedProps.Enabled = bCut;

				// If clipboard is empty, then pasting is a no-no
				IDataObject iData;

				iData = Clipboard.GetDataObject();

				// Paste is enabled only when the clipboard holds tree nodes from a cut and the
				// target node allows paste.
				if (iData != null && Array.IndexOf(iData.GetFormats(), "Infragistics.Win.UltraWinTree.TreeNodesCollection") >= 0)
				{
					if (Item.AllowPasteResolved == true)
					{
						bPaste = true;
					}
					else
					{
						bPaste = false;
					}
				}
				else
				{
					bPaste = false;
				}
				BarMgr.Tools["Paste"].SharedProps.Enabled = bPaste;
			}
		}
	}
}
