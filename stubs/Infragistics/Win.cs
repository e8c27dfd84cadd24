// Stand-in for the Infragistics.Win part of the Infragistics control library (which no registry
// serves), written for this program's needs: the shared enums and the Appearance class.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum GradientStyle { None, Vertical }

	public enum HAlign { Default, Left, Center, Right }

	public enum UIElementButtonStyle { Default, Classic }

	/// <summary>
	/// Colours and image of an element. Only Image has a visible effect: its owner is told when it changes.
	/// </summary>
	public class Appearance
	{
		private object ImageValue;

		internal event EventHandler ImageChanged;

		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public HAlign ImageHAlign { get; set; }

		public object Image
		{
			get { return ImageValue; }
			set
			{
				ImageValue = value;
				ImageChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
