/*
 * A modal dialog that edits one record. It shows the decrypted fields of a passed-in item, lets
 * the user pick a type, an icon and an expiry month, and on OK writes the fields back encrypted
 * through the store. Load fills the icon picker and the month list, then applies the defaults and
 * overrides them with any existing item's values. Each type selection relabels the field captions.
 * After the dialog returns OK, the caller reads the result through GetItem.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Infragistics.Win.Misc;

namespace PIFile
{
	/// <summary>
	/// Summary description for ItemForm.
	/// </summary>
	class ItemForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox DescBox;
		private System.Windows.Forms.TextBox Info1;
		private System.Windows.Forms.Label Info1p;
		private System.Windows.Forms.TextBox Info2;
		private System.Windows.Forms.Label Info2p;
		private System.Windows.Forms.Label Info3p;
		private System.Windows.Forms.ComboBox Info3;
		private System.Windows.Forms.TextBox Info4;
		private System.Windows.Forms.Label Info4p;
		private System.Windows.Forms.TextBox Info5;
		private System.Windows.Forms.Label Info5p;
		private System.Windows.Forms.TextBox Info6;
		private System.Windows.Forms.Label Info6p;
		private System.Windows.Forms.TextBox Info7;
		private System.Windows.Forms.Label Info7p;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox TypeBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label Descp;
		private System.Windows.Forms.ErrorProvider FormErr;
		private System.Windows.Forms.TextBox InfoNote;
		private Infragistics.Win.Misc.UltraDropDownButton IconBox;
		private Infragistics.Win.Misc.UltraPopupControlContainer UltraContainer;
		private FannSoft.FavIconControl.FavIconList FavIconList;
		private System.Windows.Forms.ImageList TreeIm;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The item being edited. It is null for a new record until OK creates one, and an existing
		/// item is changed in place.
		/// </summary>
		private DataItem AItem;
		/// <summary>
		/// Supplies string encryption and decryption and the per-type field descriptions.
		/// </summary>
		private DataStore Store;

		public ItemForm(DataStore StoreIn, DataItem ItemIn)
		{
			AItem = ItemIn;
			Store = StoreIn;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ItemForm));
			this.Descp = new System.Windows.Forms.Label();
			this.DescBox = new System.Windows.Forms.TextBox();
			this.Info1 = new System.Windows.Forms.TextBox();
			this.Info1p = new System.Windows.Forms.Label();
			this.Info2 = new System.Windows.Forms.TextBox();
			this.Info2p = new System.Windows.Forms.Label();
			this.Info3p = new System.Windows.Forms.Label();
			this.Info3 = new System.Windows.Forms.ComboBox();
			this.Info4 = new System.Windows.Forms.TextBox();
			this.Info4p = new System.Windows.Forms.Label();
			this.Info5 = new System.Windows.Forms.TextBox();
			this.Info5p = new System.Windows.Forms.Label();
			this.Info6 = new System.Windows.Forms.TextBox();
			this.Info6p = new System.Windows.Forms.Label();
			this.Info7 = new System.Windows.Forms.TextBox();
			this.Info7p = new System.Windows.Forms.Label();
			this.InfoNote = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.TypeBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.FormErr = new System.Windows.Forms.ErrorProvider();
			this.IconBox = new Infragistics.Win.Misc.UltraDropDownButton();
			this.UltraContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
			this.FavIconList = new FannSoft.FavIconControl.FavIconList();
			this.TreeIm = new System.Windows.Forms.ImageList(this.components);
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// Descp
			// 
			this.Descp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Descp.Location = new System.Drawing.Point(8, 44);
			this.Descp.Name = "Descp";
			this.Descp.Size = new System.Drawing.Size(90, 16);
			this.Descp.TabIndex = 4;
			this.Descp.Text = "&Description:";
			// 
			// DescBox
			// 
			this.DescBox.Location = new System.Drawing.Point(8, 60);
			this.DescBox.MaxLength = 64;
			this.DescBox.Name = "DescBox";
			this.DescBox.Size = new System.Drawing.Size(232, 21);
			this.DescBox.TabIndex = 5;
			this.DescBox.Text = "";
			this.DescBox.Validating += new System.ComponentModel.CancelEventHandler(this.DescBox_Validating);
			// 
			// Info1
			// 
			this.Info1.Location = new System.Drawing.Point(8, 100);
			this.Info1.MaxLength = 32;
			this.Info1.Name = "Info1";
			this.Info1.Size = new System.Drawing.Size(232, 21);
			this.Info1.TabIndex = 7;
			this.Info1.Text = "";
			// 
			// Info1p
			// 
			this.Info1p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info1p.Location = new System.Drawing.Point(8, 84);
			this.Info1p.Name = "Info1p";
			this.Info1p.Size = new System.Drawing.Size(188, 16);
			this.Info1p.TabIndex = 6;
			this.Info1p.Text = "1:";
			// 
			// Info2
			// 
			this.Info2.Location = new System.Drawing.Point(8, 140);
			this.Info2.MaxLength = 32;
			this.Info2.Name = "Info2";
			this.Info2.Size = new System.Drawing.Size(232, 21);
			this.Info2.TabIndex = 9;
			this.Info2.Text = "";
			// 
			// Info2p
			// 
			this.Info2p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info2p.Location = new System.Drawing.Point(8, 124);
			this.Info2p.Name = "Info2p";
			this.Info2p.Size = new System.Drawing.Size(192, 16);
			this.Info2p.TabIndex = 8;
			this.Info2p.Text = "2:";
			// 
			// Info3p
			// 
			this.Info3p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info3p.Location = new System.Drawing.Point(8, 164);
			this.Info3p.Name = "Info3p";
			this.Info3p.Size = new System.Drawing.Size(144, 16);
			this.Info3p.TabIndex = 10;
			this.Info3p.Text = "Expire On:";
			// 
			// Info3
			// 
			this.Info3.Location = new System.Drawing.Point(8, 180);
			this.Info3.MaxLength = 32;
			this.Info3.Name = "Info3";
			this.Info3.Size = new System.Drawing.Size(136, 21);
			this.Info3.TabIndex = 11;
			// 
			// Info4
			// 
			this.Info4.Location = new System.Drawing.Point(248, 60);
			this.Info4.MaxLength = 32;
			this.Info4.Name = "Info4";
			this.Info4.Size = new System.Drawing.Size(232, 21);
			this.Info4.TabIndex = 13;
			this.Info4.Text = "";
			// 
			// Info4p
			// 
			this.Info4p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info4p.Location = new System.Drawing.Point(248, 44);
			this.Info4p.Name = "Info4p";
			this.Info4p.Size = new System.Drawing.Size(192, 16);
			this.Info4p.TabIndex = 12;
			this.Info4p.Text = "4:";
			// 
			// Info5
			// 
			this.Info5.Location = new System.Drawing.Point(248, 100);
			this.Info5.MaxLength = 32;
			this.Info5.Name = "Info5";
			this.Info5.Size = new System.Drawing.Size(232, 21);
			this.Info5.TabIndex = 15;
			this.Info5.Text = "";
			// 
			// Info5p
			// 
			this.Info5p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info5p.Location = new System.Drawing.Point(248, 84);
			this.Info5p.Name = "Info5p";
			this.Info5p.Size = new System.Drawing.Size(168, 16);
			this.Info5p.TabIndex = 14;
			this.Info5p.Text = "5:";
			// 
			// Info6
			// 
			this.Info6.Location = new System.Drawing.Point(248, 140);
			this.Info6.MaxLength = 32;
			this.Info6.Name = "Info6";
			this.Info6.Size = new System.Drawing.Size(232, 21);
			this.Info6.TabIndex = 17;
			this.Info6.Text = "";
			// 
			// Info6p
			// 
			this.Info6p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info6p.Location = new System.Drawing.Point(248, 124);
			this.Info6p.Name = "Info6p";
			this.Info6p.Size = new System.Drawing.Size(168, 16);
			this.Info6p.TabIndex = 16;
			this.Info6p.Text = "6:";
			// 
			// Info7
			// 
			this.Info7.Location = new System.Drawing.Point(248, 180);
			this.Info7.MaxLength = 32;
			this.Info7.Name = "Info7";
			this.Info7.Size = new System.Drawing.Size(232, 21);
			this.Info7.TabIndex = 19;
			this.Info7.Text = "";
			// 
			// Info7p
			// 
			this.Info7p.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Info7p.Location = new System.Drawing.Point(248, 164);
			this.Info7p.Name = "Info7p";
			this.Info7p.Size = new System.Drawing.Size(172, 16);
			this.Info7p.TabIndex = 18;
			this.Info7p.Text = "7:";
			// 
			// InfoNote
			// 
			this.InfoNote.Location = new System.Drawing.Point(8, 224);
			this.InfoNote.MaxLength = 255;
			this.InfoNote.Multiline = true;
			this.InfoNote.Name = "InfoNote";
			this.InfoNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.InfoNote.Size = new System.Drawing.Size(472, 80);
			this.InfoNote.TabIndex = 21;
			this.InfoNote.Text = "";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 208);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 16);
			this.label2.TabIndex = 20;
			this.label2.Text = "&Note:";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(8, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "&Type:";
			// 
			// TypeBox
			// 
			this.TypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TypeBox.Items.AddRange(new object[] {
														 "General Info",
														 "Credit/Bank Card",
														 "Personal Card",
														 "Login Info",
														 "Account Info"});
			this.TypeBox.Location = new System.Drawing.Point(80, 8);
			this.TypeBox.Name = "TypeBox";
			this.TypeBox.Size = new System.Drawing.Size(140, 21);
			this.TypeBox.TabIndex = 1;
			this.TypeBox.SelectedIndexChanged += new System.EventHandler(this.TypeBox_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(268, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "&Icon:";
			// 
			// FormErr
			// 
			this.FormErr.ContainerControl = this;
			// 
			// IconBox
			// 
			appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance7.BackColor2 = System.Drawing.SystemColors.ControlLight;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.IconBox.Appearance = appearance7;
			this.IconBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Classic;
			appearance5.BackColor = System.Drawing.SystemColors.Control;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance5.BorderColor = System.Drawing.SystemColors.Highlight;
			this.IconBox.HotTrackAppearance = appearance5;
			this.IconBox.Location = new System.Drawing.Point(308, 8);
			this.IconBox.Name = "IconBox";
			this.IconBox.PopupItemKey = "FavIconList";
			this.IconBox.PopupItemProvider = this.UltraContainer;
			appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance6.BackColor2 = System.Drawing.SystemColors.Control;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.IconBox.PressedAppearance = appearance6;
			this.IconBox.Size = new System.Drawing.Size(64, 26);
			this.IconBox.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnRight;
			this.IconBox.SupportThemes = false;
			this.IconBox.TabIndex = 3;
			// 
			// UltraContainer
			// 
			this.UltraContainer.PopupControl = this.FavIconList;
			this.UltraContainer.Opened += new System.EventHandler(this.UltraContainer_Opened);
			// 
			// FavIconList
			// 
			this.FavIconList.AutoScroll = true;
			this.FavIconList.Location = new System.Drawing.Point(8, 316);
			this.FavIconList.Name = "FavIconList";
			this.FavIconList.Size = new System.Drawing.Size(148, 156);
			this.FavIconList.TabIndex = 24;
			this.FavIconList.Visible = false;
			this.FavIconList.IconSelected += new System.EventHandler(this.FavIconList_IconSelected);
			// 
			// TreeIm
			// 
			this.TreeIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.TreeIm.ImageSize = new System.Drawing.Size(16, 16);
			this.TreeIm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeIm.ImageStream")));
			this.TreeIm.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.HotTracking = true;
			this.CancelBtn.Location = new System.Drawing.Point(392, 312);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(88, 24);
			this.CancelBtn.TabIndex = 23;
			this.CancelBtn.Text = "Cancel";
			// 
			// OKBtn
			// 
			this.OKBtn.HotTracking = true;
			this.OKBtn.Location = new System.Drawing.Point(300, 312);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(88, 24);
			this.OKBtn.TabIndex = 22;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// ItemForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(494, 348);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.IconBox);
			this.Controls.Add(this.InfoNote);
			this.Controls.Add(this.Info7);
			this.Controls.Add(this.Info6);
			this.Controls.Add(this.Info5);
			this.Controls.Add(this.Info4);
			this.Controls.Add(this.Info2);
			this.Controls.Add(this.Info1);
			this.Controls.Add(this.DescBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.TypeBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Info7p);
			this.Controls.Add(this.Info6p);
			this.Controls.Add(this.Info5p);
			this.Controls.Add(this.Info4p);
			this.Controls.Add(this.Info3);
			this.Controls.Add(this.Info3p);
			this.Controls.Add(this.Info2p);
			this.Controls.Add(this.Info1p);
			this.Controls.Add(this.Descp);
			this.Controls.Add(this.FavIconList);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItemForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Item...";
			this.Load += new System.EventHandler(this.ItemForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Still null if the form was opened without an item and closed without OK.
		/// </summary>
		public DataItem GetItem()
		{
			return AItem;
		}

		private void ItemForm_Load(object sender, System.EventArgs e)
		{
			// icon groups
			IEnumerator ImageEnum = TreeIm.Images.GetEnumerator();
			// Each bitmap is tagged with its image-list position, and that tag is what gets stored
			// as the item's icon.
			int i = 0;
			while (ImageEnum.MoveNext())
			{
				FavIconList.Items.Add(new FannSoft.FavIconControl.FavIconItem(new Bitmap((Image)ImageEnum.Current), i++));
			}

			// expire year
			DateTime Now = DateTime.Today;
			DateTime Iter = Now;
			int Extra;

			// Month is 1 to 12, so Extra is 36 to 47 and the list always ends at November three
			// years ahead. For example, March gives 45 entries, from 03 of this year through 11
			// three years later.
			Extra = 48 - Now.Month; // make sure we hit december..
			if (Extra > 0)
			{
				uint pos = (uint)Extra;

				do
				{
					Info3.Items.Add(Iter.ToString("MM/yyyy"));
					Iter = Iter.AddMonths(1);
					--pos;
				} while (pos > 0);
			}

			// setup
			TypeBox.SelectedIndex = 0;
			FavIconList.SelectedIndex = FavIconList.Items.FindIcon(6);

			// existing data
			if (AItem != null)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, so the captions are reloaded
				// for the stored type. A value outside 0 to 4 makes ComboBox throw
				// ArgumentOutOfRangeException.
				TypeBox.SelectedIndex = AItem.wType;
				FavIconList.SelectedIndex = FavIconList.Items.FindIcon(AItem.wIcon);
				DescBox.Text = Store.DecryptString(AItem.Desc);
				Info1.Text = Store.DecryptString(AItem.Info1);
				Info2.Text = Store.DecryptString(AItem.Info2);
				Info3.Text = Store.DecryptString(AItem.Info3);
				Info4.Text = Store.DecryptString(AItem.Info4);
				Info5.Text = Store.DecryptString(AItem.Info5);
				Info6.Text = Store.DecryptString(AItem.Info6);
				Info7.Text = Store.DecryptString(AItem.Info7);
				// With a zero stored length the note is not decrypted, and the box stays empty.
				if (AItem.GetNoteLength() > 0)
					InfoNote.Text = Store.DecryptString(AItem.GetInfoNote());
			}
		}

		private void TypeBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Field descriptions are looked up by the index written as a string, for example "3".
			LoadType(TypeBox.SelectedIndex.ToString());
		}

		private void LoadType(string AType)
		{
			// Eight slots are written below, so Module.NumLabels must be at least 8.
			Label [] Labels = new Label[Module.NumLabels];

			Labels[0] = Descp;
			Labels[1] = Info1p;
			Labels[2] = Info2p;
			Labels[3] = Info3p;
			Labels[4] = Info4p;
			Labels[5] = Info5p;
			Labels[6] = Info6p;
			Labels[7] = Info7p;

			// A null result means no stored descriptions exist for this type, and the resource
			// defaults are used instead.
			ArrayList FDList = (ArrayList)Store.GetFieldDescriptions()[AType];
			// use defaults ?
			if (FDList == null)
			{
				AppRes Res = new AppRes();
				string Key;
				string Pre = null;

				// The prefix plus a slot number forms the resource key; for example, index 1 and
				// slot 3 give "Credit3". With no selection (-1), Pre stays null and the keys
				// become just "1", "2" and so on.
				switch (TypeBox.SelectedIndex)
				{
					case 0:
						Pre = "Gen";
						break;
					case 1:
						Pre = "Credit";
						break;
					case 2:
						Pre = "Per";
						break;
					case 3:
						Pre = "Login";
						break;
					case 4:
						Pre = "Acct";
						break;
				}

				// Starts at 1, so Descp keeps its caption, and runs through index NumLabels - 1.
				int i = 1;
				do
				{
					Key = Pre + Convert.ToString(i);
					Labels[i].Text = Res.GetString(Key);
					++i;
				} while (i < Module.NumLabels);
			}
			// grab user ones
			else
			{
				IEnumerator Iterator = FDList.GetEnumerator();
				int Count = 0;
				while (Iterator.MoveNext())
				{
					// Stored descriptions fill the labels from Info1p onward, in list order, so
					// Descp keeps its caption as with the defaults. A list longer than the array
					// throws.
					Labels[++Count].Text = (string)Iterator.Current;
				}
			}
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// An empty description only returns focus. OKBtn has no DialogResult, so the dialog
			// stays open and nothing is written.
			if (DescBox.TextLength == 0)
				DescBox.Focus();
			else
			{
				if (AItem == null)
					AItem = new DataItem();

				// Each field is encrypted with its own length limit from DataItem.
				AItem.Desc = Store.EncryptString(DescBox.Text, DataItem.DescLen);
				AItem.Info1 = Store.EncryptString(Info1.Text, DataItem.InfoLen);
				AItem.Info2 = Store.EncryptString(Info2.Text, DataItem.InfoLen);
				AItem.Info3 = Store.EncryptString(Info3.Text, DataItem.InfoLen);
				AItem.Info4 = Store.EncryptString(Info4.Text, DataItem.InfoLen);
				AItem.Info5 = Store.EncryptString(Info5.Text, DataItem.InfoLen);
				AItem.Info6 = Store.EncryptString(Info6.Text, DataItem.InfoLen);
				AItem.Info7 = Store.EncryptString(Info7.Text, DataItem.InfoLen);
				// The stored length is the plain text's character count. Load checks it before
				// decrypting the note.
				AItem.SetInfoNote(Store.EncryptString(InfoNote.Text, DataItem.NoteLen), (short)InfoNote.TextLength);
				AItem.wType = (short)TypeBox.SelectedIndex;
				// Stores the icon's tag from Load, not its position in the popup list.
				AItem.wIcon = (short)FavIconList.Items[FavIconList.SelectedIndex].ExtraData;
				AItem.ModifyDate = DateTime.Now;
				// Setting DialogResult before Close makes ShowDialog return OK.
				DialogResult=System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void DescBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// e.Cancel is never set, so focus can still leave the box. OKBtn_Click repeats the
			// empty check.
			if (DescBox.TextLength == 0)
			{
				AppRes Res = new AppRes();
                FormErr.SetError(DescBox, Res.GetString("NoDesc"));
			}
			else
				FormErr.SetError(DescBox, string.Empty);
		}

		private void FavIconList_IconSelected(object sender, System.EventArgs e)
		{
			// Shows the chosen icon on the drop-down button and dismisses the popup.
			IconBox.Appearance.Image = FavIconList.Items[FavIconList.SelectedIndex].IconImage;
			UltraContainer.Close();
		}

		private void UltraContainer_Opened(object sender, System.EventArgs e)
		{
			// Scrolls the popup so the current selection is visible each time it opens.
			FavIconList.EnsureVisible(FavIconList.SelectedIndex);
		}
	}
}
