/*
 * Shows a fixed-size modal box with this assembly's name and version, read from its metadata when
 * the form loads. The one OK button is both the accept and the cancel button, so Enter and Escape
 * each close the box with DialogResult.OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace PIFile
{
	/// <summary>
	/// Shows the program's name and version, read from the assembly.
	/// </summary>
	class AboutDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label VersionLabel;
		private Infragistics.Win.Misc.UltraButton OKBtn;

		public AboutDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.NameLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NameLabel.Location = new System.Drawing.Point(8, 12);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(232, 24);
			this.NameLabel.TabIndex = 0;
			// 
			// VersionLabel
			// 
			this.VersionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.VersionLabel.Location = new System.Drawing.Point(8, 40);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(232, 16);
			this.VersionLabel.TabIndex = 1;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.HotTracking = true;
			this.OKBtn.Location = new System.Drawing.Point(152, 64);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(88, 24);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			// 
			// AboutDlg
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.OKBtn;
			this.ClientSize = new System.Drawing.Size(250, 98);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.NameLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About...";
			this.Load += new System.EventHandler(this.AboutDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void AboutDlg_Load(object sender, System.EventArgs e)
		{
			AssemblyName Name = typeof(AboutDlg).Assembly.GetName();
			NameLabel.Text = Name.Name;
			VersionLabel.Text = "Version " + Name.Version.ToString();
		}
	}
}
