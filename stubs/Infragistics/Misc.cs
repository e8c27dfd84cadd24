// Stand-in for the Infragistics.Win.Misc and UltraWinStatusBar parts of the Infragistics control
// library (which no registry serves), written for this program's needs: plain buttons, a button
// that drops down a hosted control, and the status bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
		public bool HotTracking { get; set; }
	}

	public enum SplitButtonDisplayStyle { Default, DropDownButtonOnRight }

	/// <summary>
	/// A button showing its Appearance image that opens the provider's popup control below itself.
	/// </summary>
	public class UltraDropDownButton : Button
	{
		private Appearance AppearanceValue;

		public UltraDropDownButton()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get { return AppearanceValue; }
			set
			{
				if (AppearanceValue != null)
				{
					AppearanceValue.ImageChanged -= OnImageChanged;
				}
				AppearanceValue = value;
				AppearanceValue.ImageChanged += OnImageChanged;
				OnImageChanged(this, EventArgs.Empty);
			}
		}

		public Appearance HotTrackAppearance { get; set; }
		public Appearance PressedAppearance { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public string PopupItemKey { get; set; }
		public UltraPopupControlContainer PopupItemProvider { get; set; }
		public SplitButtonDisplayStyle Style { get; set; }
		public bool SupportThemes { get; set; }

		private void OnImageChanged(object sender, EventArgs e)
		{
			// Button draws its Image centred (ImageAlign defaults to MiddleCenter).
			Image = AppearanceValue.Image as Image;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			PopupItemProvider?.Open(this);
		}
	}

	/// <summary>
	/// Shows PopupControl in a drop-down below the button that opens it.
	/// </summary>
	public class UltraPopupControlContainer : Component
	{
		private ToolStripDropDown DropDown;

		public UltraPopupControlContainer()
		{
		}

		public UltraPopupControlContainer(IContainer Container)
		{
			Container.Add(this);
		}

		public Control PopupControl { get; set; }

		public event EventHandler Opened;

		public void Close()
		{
			DropDown?.Close();
		}

		internal void Open(Control Owner)
		{
			if (PopupControl == null)
			{
				return;
			}
			if (DropDown == null)
			{
				ToolStripControlHost Host = new ToolStripControlHost(PopupControl);
				Host.AutoSize = false;
				Host.Margin = Padding.Empty;
				Host.Padding = Padding.Empty;
				Host.Size = PopupControl.Size;
				DropDown = new ToolStripDropDown();
				DropDown.Padding = Padding.Empty;
				DropDown.Items.Add(Host);
				// Mono's host disposes the control from its finalizer, which fails once the display is
				// gone: dispose both while the form closes instead.
				Owner.FindForm().FormClosed += (s, e) => DropDown.Dispose();
			}
			// Mono's host neither moves nor shows the control (which the form may hold hidden elsewhere).
			PopupControl.Location = Point.Empty;
			PopupControl.Visible = true;
			DropDown.Show(Owner, new Point(0, Owner.Height));
			Opened?.Invoke(this, EventArgs.Empty);
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				DropDown?.Dispose();
			}
			base.Dispose(Disposing);
		}
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	public class UltraStatusBar : System.Windows.Forms.StatusBar
	{
	}
}
