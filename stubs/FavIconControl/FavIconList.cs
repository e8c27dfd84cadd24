// Stand-in for the FannSoft FavIconControl library, which no registry serves. It provides only
// the members PIFile calls: a scrolling grid of 16x16 icons with one selected.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace FannSoft.FavIconControl
{
	public class FavIconItem
	{
		private Bitmap Icon;
		private int Extra;

		public FavIconItem(Bitmap IconImage, int ExtraData)
		{
			Icon = IconImage;
			Extra = ExtraData;
		}

		public Bitmap IconImage
		{
			get { return Icon; }
		}

		public int ExtraData
		{
			get { return Extra; }
		}
	}

	public class FavIconItemCollection
	{
		private ArrayList List = new ArrayList();
		private FavIconList Owner;

		internal FavIconItemCollection(FavIconList OwnerIn)
		{
			Owner = OwnerIn;
		}

		public FavIconItem this[int Index]
		{
			get { return (FavIconItem)List[Index]; }
		}

		public int Count
		{
			get { return List.Count; }
		}

		public int Add(FavIconItem Item)
		{
			int Index = List.Add(Item);
			Owner.ItemsChanged();
			return Index;
		}

		public int FindIcon(int ExtraData)
		{
			for (int i = 0; i < List.Count; ++i)
			{
				if (((FavIconItem)List[i]).ExtraData == ExtraData)
					return i;
			}
			return -1;
		}
	}

	public class FavIconList : ScrollableControl
	{
		// Each icon sits in a Cell x Cell square: 16 pixels plus a few of space around it.
		private const int IconSize = 16;
		private const int Gap = 4;
		private const int Cell = IconSize + 2 * Gap;
		private FavIconItemCollection List;
		private int Selected = -1;

		public event EventHandler IconSelected;

		public FavIconList()
		{
			List = new FavIconItemCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
		}

		public FavIconItemCollection Items
		{
			get { return List; }
		}

		public int SelectedIndex
		{
			get { return Selected; }
			set
			{
				Selected = (value >= 0 && value < List.Count) ? value : -1;
				Invalidate();
			}
		}

		public void EnsureVisible(int Index)
		{
			if (Index < 0 || Index >= List.Count)
				return;
			Rectangle Box = CellRect(Index);
			int Top = -AutoScrollPosition.Y;
			int Y = Top;
			if (Box.Top < Top)
				Y = Box.Top;
			else if (Box.Bottom > Top + ClientSize.Height)
				Y = Box.Bottom - ClientSize.Height;
			AutoScrollPosition = new Point(-AutoScrollPosition.X, Y);
			Invalidate();
		}

		internal void ItemsChanged()
		{
			UpdateScrollSize();
			Invalidate();
		}

		// Room is always kept for the vertical scroll bar, because Mono draws it inside the client
		// area and the column count must not depend on whether it shows.
		private int Columns
		{
			get { return Math.Max(1, (ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / Cell); }
		}

		// Cell of an item in unscrolled coordinates.
		private Rectangle CellRect(int Index)
		{
			return new Rectangle((Index % Columns) * Cell, (Index / Columns) * Cell, Cell, Cell);
		}

		private int HitTest(Point Pt)
		{
			int X = Pt.X - AutoScrollPosition.X;
			int Y = Pt.Y - AutoScrollPosition.Y;
			if (X < 0 || Y < 0 || X / Cell >= Columns)
				return -1;
			int Index = (Y / Cell) * Columns + X / Cell;
			return Index < List.Count ? Index : -1;
		}

		private void UpdateScrollSize()
		{
			int Rows = (List.Count + Columns - 1) / Columns;
			AutoScrollMinSize = new Size(0, Rows * Cell);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollSize();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics G = e.Graphics;
			for (int i = 0; i < List.Count; ++i)
			{
				Rectangle Box = CellRect(i);
				Box.Offset(AutoScrollPosition);
				if (!Box.IntersectsWith(e.ClipRectangle))
					continue;
				if (i == Selected)
				{
					Rectangle Mark = new Rectangle(Box.X + 1, Box.Y + 1, Box.Width - 3, Box.Height - 3);
					G.FillRectangle(SystemBrushes.Highlight, Mark);
					G.DrawRectangle(SystemPens.HotTrack, Mark);
				}
				Image Icon = List[i].IconImage;
				if (Icon != null)
					G.DrawImage(Icon, new Rectangle(Box.X + Gap, Box.Y + Gap, IconSize, IconSize));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (CanFocus)
				Focus();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Left)
				return;
			int Index = HitTest(e.Location);
			if (Index < 0)
				return;
			SelectedIndex = Index;
			if (IconSelected != null)
				IconSelected(this, EventArgs.Empty);
		}
	}
}
