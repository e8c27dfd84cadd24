/*
 * An options dialog that loads four settings from a registry key under the current user when it
 * opens, and writes them back when OK is clicked. GetSetting is static, so other classes, such as
 * the XML export, read the same values. Booleans are stored as 1 or 0, and the lock time and
 * encoding are stored as the chosen text.
 */
namespace PIFile
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Microsoft.Win32;

	public partial class OptionForm : Form
	{
		private GroupBox groupBox1;
		private CheckBox HidePwd;
		private Label label1;
		private CheckBox TimedLock;
		private ComboBox LockTime;
		private GroupBox groupBox2;
		private Label label2;
		private ComboBox XmlEncode;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components;

		public OptionForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.LockTime = new ComboBox();
			this.TimedLock = new CheckBox();
			this.HidePwd = new CheckBox();
			this.groupBox2 = new GroupBox();
			this.XmlEncode = new ComboBox();
			this.label2 = new Label();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.LockTime);
			this.groupBox1.Controls.Add(this.TimedLock);
			this.groupBox1.Controls.Add(this.HidePwd);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(268, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Security";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(196, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Minute(s)";
			// 
			// LockTime
			// 
			this.LockTime.DropDownStyle = ComboBoxStyle.DropDownList;
			this.LockTime.Items.AddRange(new object[] {
															   "1",
															   "2",
															   "3",
															   "5",
															   "10",
															   "20"});
			this.LockTime.Location = new System.Drawing.Point(124, 44);
			this.LockTime.Name = "LockTime";
			this.LockTime.Size = new System.Drawing.Size(64, 21);
			this.LockTime.TabIndex = 2;
			// 
			// TimedLock
			// 
			this.TimedLock.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TimedLock.Location = new System.Drawing.Point(12, 44);
			this.TimedLock.Name = "TimedLock";
			this.TimedLock.Size = new System.Drawing.Size(112, 24);
			this.TimedLock.TabIndex = 1;
			this.TimedLock.Text = "&Lock if Inactive for";
			this.TimedLock.CheckedChanged += new EventHandler(this.TimedLock_CheckedChanged);
			// 
			// HidePwd
			// 
			this.HidePwd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.HidePwd.Location = new System.Drawing.Point(12, 20);
			this.HidePwd.Name = "HidePwd";
			this.HidePwd.Size = new System.Drawing.Size(172, 24);
			this.HidePwd.TabIndex = 0;
			this.HidePwd.Text = "&Hide Password by Default";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.XmlEncode);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 100);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(268, 72);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "XML Export";
			// 
			// XmlEncode
			// 
			this.XmlEncode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.XmlEncode.Location = new System.Drawing.Point(68, 24);
			this.XmlEncode.Name = "XmlEncode";
			this.XmlEncode.Size = new System.Drawing.Size(152, 21);
			this.XmlEncode.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(12, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Encoding:";
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = DialogResult.Cancel;
			this.CancelBtn.HotTracking = true;
			this.CancelBtn.Location = new System.Drawing.Point(284, 36);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(88, 24);
			this.CancelBtn.TabIndex = 13;
			this.CancelBtn.Text = "Cancel";
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = DialogResult.OK;
			this.OKBtn.HotTracking = true;
			this.OKBtn.Location = new System.Drawing.Point(284, 8);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(88, 24);
			this.OKBtn.TabIndex = 12;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
			// 
			// OptionForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(382, 188);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Options...";
			this.Load += new EventHandler(this.OptionForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The current user's registry key that holds the settings; Mono keeps it in the home
		/// folder.
		/// </summary>
		internal static string RegPath = @"Software\PIFile";

		/// <summary>
		/// Returns a saved setting, or Default when none is saved.
		/// </summary>
		internal static object GetSetting(string Name, object Default)
		{
			// CreateSubKey opens the key or creates it, so a first run gets Default back instead
			// of failing on a missing key.
			RegistryKey Key = Registry.CurrentUser.CreateSubKey(RegPath);
			object Value = Key.GetValue(Name, Default);
			Key.Close();
			return Value;
		}

		/// <summary>
		/// Shows the saved settings.
		/// </summary>
		private void OptionForm_Load(object sender, EventArgs e)
		{
			// The encoding list must be filled before SelectedItem is set, or the saved name would
			// match no item.
			XmlEncode.Items.AddRange(XmlEncoding.Types);
			HidePwd.Checked = Convert.ToBoolean(GetSetting("HidePwd", 0));
			TimedLock.Checked = Convert.ToBoolean(GetSetting("TimedLock", 0));
			// A saved value that matches no list entry leaves the list with no selection.
			LockTime.SelectedItem = GetSetting("LockTime", "5").ToString();
			// Setting Checked to false raises no CheckedChanged when it is already false, so the
			// enabled state is set here directly.
			LockTime.Enabled = TimedLock.Checked;
			XmlEncode.SelectedItem = GetSetting("XmlEncode", XmlEncoding.Types[0]).ToString();
		}

		/// <summary>
		/// Saves the settings.
		/// </summary>
		private void OKBtn_Click(object sender, EventArgs e)
		{
			RegistryKey Key = Registry.CurrentUser.CreateSubKey(RegPath);
			Key.SetValue("HidePwd", HidePwd.Checked ? 1 : 0);
			Key.SetValue("TimedLock", TimedLock.Checked ? 1 : 0);
			// With nothing selected, Text is empty and an empty string is saved.
			Key.SetValue("LockTime", LockTime.Text);
			Key.SetValue("XmlEncode", XmlEncode.Text);
			Key.Close();
		}

		private void TimedLock_CheckedChanged(object sender, EventArgs e)
		{
			LockTime.Enabled = TimedLock.Checked;		
		}

	}
}
