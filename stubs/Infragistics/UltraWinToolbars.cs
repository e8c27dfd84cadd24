// Stand-in for the UltraWinToolbars part of the Infragistics control library (which no registry
// serves), written for this program's needs: tools described by key and built at EndInit into a
// MenuStrip (the main menu bar) and ContextMenuStrips (right-click popups).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class SharedProps
	{
		private bool EnabledValue = true;

		/// <summary>The menu items made for the tool, kept in step with Enabled.</summary>
		internal readonly List<ToolStripMenuItem> Items = new List<ToolStripMenuItem>();

		/// <summary>
		/// Changing Caption or Shortcut after EndInit leaves the built menu items as they were in
		/// this stub, unlike Infragistics, which updates the tool's UI; only Enabled is passed on.
		/// </summary>
		public string Caption { get; set; }
		public Shortcut Shortcut { get; set; }

		public bool Enabled
		{
			get { return EnabledValue; }
			set
			{
				EnabledValue = value;
				foreach (ToolStripMenuItem Item in Items)
				{
					Item.Enabled = value;
				}
			}
		}
	}

	public abstract class ToolBase
	{
		protected ToolBase(string Key)
		{
			this.Key = Key;
		}

		public string Key { get; }
		public SharedProps SharedProps { get; } = new SharedProps();
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string Key) : base(Key)
		{
		}
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string Key) : base(Key)
		{
		}

		public ToolsCollection Tools { get; } = new ToolsCollection();
	}

	public class ToolsCollection : IEnumerable
	{
		private readonly List<ToolBase> Items = new List<ToolBase>();

		public ToolBase this[string Key]
		{
			get { return Items.Find(t => t.Key == Key); }
		}

		public void AddRange(ToolBase[] Tools)
		{
			Items.AddRange(Tools);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class UltraToolbar
	{
		/// <summary>
		/// The key is ignored in this stub, unlike Infragistics, where the toolbar keeps it as its
		/// Key.
		/// </summary>
		public UltraToolbar(string Key)
		{
		}

		public bool IsMainMenuBar { get; set; }
		public ToolsCollection Tools { get; } = new ToolsCollection();
	}

	public class ToolbarsCollection : IEnumerable
	{
		private readonly List<UltraToolbar> Items = new List<UltraToolbar>();

		public void AddRange(UltraToolbar[] Toolbars)
		{
			Items.AddRange(Toolbars);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public enum DockedPosition { Left, Right, Top, Bottom }

	/// <summary>
	/// A strip along one side of the form; the Top one holds the main menu bar. It is as big as its content.
	/// </summary>
	public class UltraToolbarsDockArea : Panel
	{
		private UltraToolbarsManager ManagerValue;

		public UltraToolbarsDockArea()
		{
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		public DockedPosition DockedPosition { get; set; }

		public UltraToolbarsManager ToolbarsManager
		{
			get { return ManagerValue; }
			set
			{
				ManagerValue = value;
				value.DockAreas.Add(this);
			}
		}
	}

	public class ToolClickEventArgs : EventArgs
	{
		internal ToolClickEventArgs(ToolBase Tool)
		{
			this.Tool = Tool;
		}

		public ToolBase Tool { get; }
	}

	public class BeforeToolDropdownEventArgs : EventArgs
	{
		internal BeforeToolDropdownEventArgs(ToolBase Tool)
		{
			this.Tool = Tool;
		}

		public ToolBase Tool { get; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();
		private readonly List<KeyValuePair<Control, string>> ContextTargets = new List<KeyValuePair<Control, string>>();

		public UltraToolbarsManager(IContainer Container)
		{
			Container.Add(this);
		}

		public Control DockWithinContainer { get; set; }
		public ToolsCollection Tools { get; } = new ToolsCollection();
		public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();

		public event ToolClickEventHandler ToolClick;
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		/// <summary>
		/// Makes the PopupMenuTool with key PopupKey the right-click menu of Target (built at EndInit).
		/// </summary>
		public void SetContextMenuUltra(Control Target, string PopupKey)
		{
			ContextTargets.Add(new KeyValuePair<Control, string>(Target, PopupKey));
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			UltraToolbarsDockArea Top = DockAreas.Find(a => a.DockedPosition == DockedPosition.Top);
			foreach (UltraToolbar Bar in Toolbars)
			{
				// Only main menu bars are built in this stub, unlike Infragistics, which also
				// shows the other toolbars.
				if (!Bar.IsMainMenuBar || Top == null)
				{
					continue;
				}
				MenuStrip Menu = new MenuStrip();
				Menu.Dock = DockStyle.Top;
				foreach (ToolBase Tool in Bar.Tools)
				{
					Menu.Items.Add(MakeItem(Tool));
				}
				Top.Controls.Add(Menu);
				if (DockWithinContainer is Form Owner)
				{
					Owner.MainMenuStrip = Menu;
				}
			}
			foreach (KeyValuePair<Control, string> Target in ContextTargets)
			{
				PopupMenuTool Popup = (PopupMenuTool)Tools[Target.Value];
				ContextMenuStrip Strip = new ContextMenuStrip();
				foreach (ToolBase Tool in Popup.Tools)
				{
					Strip.Items.Add(MakeItem(Tool));
				}
				Strip.Opening += (s, e) => BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(Popup));
				Target.Key.ContextMenuStrip = Strip;
			}
		}

		/// <summary>
		/// Builds the menu item of a tool: a submenu for a PopupMenuTool, a command otherwise.
		/// </summary>
		private ToolStripMenuItem MakeItem(ToolBase Tool)
		{
			ToolStripMenuItem Item = new ToolStripMenuItem(Tool.SharedProps.Caption);
			Item.Enabled = Tool.SharedProps.Enabled;
			Tool.SharedProps.Items.Add(Item);
			if (Tool is PopupMenuTool Popup)
			{
				foreach (ToolBase Child in Popup.Tools)
				{
					Item.DropDownItems.Add(MakeItem(Child));
				}
				Item.DropDownOpening += (s, e) => BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(Tool));
			}
			else
			{
				Item.ShortcutKeys = (Keys)Tool.SharedProps.Shortcut;
				Item.Click += (s, e) => ToolClick?.Invoke(this, new ToolClickEventArgs(Tool));
			}
			return Item;
		}
	}
}
