/*
 * Asks for a password in a modal dialog whose mode depends on CheckData, which the caller sets
 * before showing it. With CheckData null, the label asks for a new password and OK takes any
 * non-empty text. Otherwise, OK hashes the typed text and takes it only when the hash matches
 * CheckData byte for byte. A password that is taken closes the dialog with DialogResult.OK and can
 * be read from Pwd. A refused one brings up a warning from the string resources.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace PIFile
{
	/// <summary>
	/// Asks for the password of the data file, or for a new one when CheckData is null.
	/// </summary>
	class LoginForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label PwdLabel;
		private System.Windows.Forms.TextBox PwdBox;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		private Infragistics.Win.Misc.UltraButton CancelBtn;

		/// <summary>
		/// The MD5 hash of the right password, as DataStore.InitCrypto makes it; null asks for a
		/// new password.
		/// </summary>
		public byte[] CheckData;

		public LoginForm(int Version)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The password typed in the box.
		/// </summary>
		public String Pwd
		{
			get
			{
				return PwdBox.Text;
			}
			set
			{
				PwdBox.Text = value;
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.PwdLabel = new System.Windows.Forms.Label();
			this.PwdBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// PwdLabel
			// 
			this.PwdLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PwdLabel.Location = new System.Drawing.Point(8, 12);
			this.PwdLabel.Name = "PwdLabel";
			this.PwdLabel.Size = new System.Drawing.Size(232, 16);
			this.PwdLabel.TabIndex = 0;
			this.PwdLabel.Text = "Enter the &password:";
			// 
			// PwdBox
			// 
			this.PwdBox.Location = new System.Drawing.Point(8, 32);
			this.PwdBox.MaxLength = DataStore.PwdLen;
			this.PwdBox.Name = "PwdBox";
			this.PwdBox.PasswordChar = '*';
			this.PwdBox.Size = new System.Drawing.Size(232, 21);
			this.PwdBox.TabIndex = 1;
			this.PwdBox.Text = "";
			// 
			// OKBtn
			// 
			this.OKBtn.HotTracking = true;
			this.OKBtn.Location = new System.Drawing.Point(60, 64);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(88, 24);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.HotTracking = true;
			this.CancelBtn.Location = new System.Drawing.Point(152, 64);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(88, 24);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "Cancel";
			// 
			// LoginForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(250, 98);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.PwdBox);
			this.Controls.Add(this.PwdLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PIFile Password";
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void LoginForm_Load(object sender, System.EventArgs e)
		{
			if (CheckData == null)
				PwdLabel.Text = "Enter a &new password:";
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			AppRes Res = new AppRes();
			String Msg = null;

			// The hash is MD5 over the UTF-16 little-endian bytes that UnicodeEncoding gives, so
			// CheckData has to be built from the same encoding to match.
			if (CheckData == null)
			{
				if (PwdBox.TextLength == 0)
					Msg = Res.GetString("NoPwd");
			}
			else if (!new MD5CryptoServiceProvider().ComputeHash(new UnicodeEncoding().GetBytes(PwdBox.Text)).SequenceEqual(CheckData))
				Msg = Res.GetString("BadPwd");

			// A refused password keeps the dialog open with the box ready for another try.
			if (Msg != null)
			{
				MessageBox.Show(Msg, Application.SafeTopLevelCaptionFormat,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				PwdBox.SelectAll();
				PwdBox.Focus();
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}
	}
}
