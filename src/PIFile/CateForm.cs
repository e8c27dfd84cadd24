/*
 * Edits a category's name and icon in a modal dialog. The caller sets CateName and iIcon before
 * showing it, because the Load handler fills the icon grid from this form's own TreeIm images and
 * then selects and scrolls to the one matching iIcon. OK sets no DialogResult of its own, so its
 * click handler sets it, and only when the name is not empty. Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace PIFile
{
	/// <summary>
	/// Asks for a category's name and icon.
	/// </summary>
	class CateForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.Label label2;
		private FannSoft.FavIconControl.FavIconList FavIconList;
		private System.Windows.Forms.ImageList TreeIm;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The chosen icon's index in the tree's image list.
		/// </summary>
		public int iIcon;

		public CateForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The category name in the name box.
		/// </summary>
		public String CateName
		{
			get
			{
				return NameBox.Text;
			}
			set
			{
				NameBox.Text = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CateForm));
			this.label1 = new System.Windows.Forms.Label();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.FavIconList = new FannSoft.FavIconControl.FavIconList();
			this.TreeIm = new System.Windows.Forms.ImageList(this.components);
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Name:";
			// 
			// NameBox
			// 
			this.NameBox.Location = new System.Drawing.Point(8, 28);
			this.NameBox.MaxLength = 64;
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(232, 21);
			this.NameBox.TabIndex = 1;
			this.NameBox.Text = "";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Icon:";
			// 
			// FavIconList
			// 
			this.FavIconList.AutoScroll = true;
			this.FavIconList.Location = new System.Drawing.Point(8, 72);
			this.FavIconList.Name = "FavIconList";
			this.FavIconList.Size = new System.Drawing.Size(148, 80);
			this.FavIconList.TabIndex = 3;
			// 
			// TreeIm
			// 
			this.TreeIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.TreeIm.ImageSize = new System.Drawing.Size(16, 16);
			this.TreeIm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeIm.ImageStream")));
			this.TreeIm.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// OKBtn
			// 
			this.OKBtn.HotTracking = true;
			this.OKBtn.Location = new System.Drawing.Point(60, 164);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(88, 24);
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.HotTracking = true;
			this.CancelBtn.Location = new System.Drawing.Point(152, 164);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(88, 24);
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "Cancel";
			// 
			// CateForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(250, 198);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.FavIconList);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.NameBox);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Category...";
			this.Load += new System.EventHandler(this.CateForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void CateForm_Load(object sender, System.EventArgs e)
		{
			// As in ItemForm, each image's position in TreeIm is its ExtraData.
			for (int i = 0; i < TreeIm.Images.Count; ++i)
			{
				FavIconList.Items.Add(new FannSoft.FavIconControl.FavIconItem(new Bitmap(TreeIm.Images[i]), i));
			}
			// FindIcon turns the tree image index in iIcon back into a grid position; for example,
			// iIcon 3 gives position 3, which is the fourth item added.
			FavIconList.SelectedIndex = FavIconList.Items.FindIcon(iIcon);
			FavIconList.EnsureVisible(FavIconList.SelectedIndex);
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// With an empty name nothing is kept, and the dialog stays open, as ItemForm does
			// with an empty description.
			if (NameBox.TextLength == 0)
				NameBox.Focus();
			else
			{
				// iIcon is written back only here, so after Cancel it still holds whatever the
				// caller set.
				iIcon = FavIconList.Items[FavIconList.SelectedIndex].ExtraData;
				DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}
	}
}
