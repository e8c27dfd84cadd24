// Stand-in for the UltraWinTree part of the Infragistics control library (which no registry
// serves), written for this program's needs: a TreeView with per-node settings, single selection,
// cut and paste through the clipboard and selection drag start.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Settings of a node, or the tree's defaults for nodes that leave a value at Default.
	/// </summary>
	public class Override
	{
		public Appearance NodeAppearance { get; } = new Appearance();
		public DefaultableBoolean LabelEdit { get; set; }
		public DefaultableBoolean AllowCut { get; set; }
		public DefaultableBoolean AllowCopy { get; set; }
		public DefaultableBoolean AllowPaste { get; set; }

		internal void CopyFrom(Override Source)
		{
			NodeAppearance.Image = Source.NodeAppearance.Image;
			LabelEdit = Source.LabelEdit;
			AllowCut = Source.AllowCut;
			AllowCopy = Source.AllowCopy;
			AllowPaste = Source.AllowPaste;
		}

		internal static bool Resolve(DefaultableBoolean Value, UltraTree Tree, Func<Override, DefaultableBoolean> Pick)
		{
			if (Value == DefaultableBoolean.Default && Tree != null)
			{
				Value = Pick(Tree.Override);
			}
			return Value == DefaultableBoolean.True;
		}
	}

	public class UltraTreeNode : TreeNode
	{
		private TreeNodesCollection NodesValue;

		public UltraTreeNode()
		{
			Override.NodeAppearance.ImageChanged += OnImageChanged;
		}

		public UltraTreeNode(string Key, string Text) : this()
		{
			this.Text = Text;
		}

		public Override Override { get; } = new Override();

		public new TreeNodesCollection Nodes
		{
			get { return NodesValue ?? (NodesValue = new TreeNodesCollection(base.Nodes)); }
		}

		public new UltraTreeNode Parent
		{
			get { return base.Parent as UltraTreeNode; }
		}

		public new UltraTreeNode PrevVisibleNode
		{
			get { return base.PrevVisibleNode as UltraTreeNode; }
		}

		public bool Selected
		{
			get { return TreeView != null && TreeView.SelectedNode == this; }
			set
			{
				if (TreeView != null && value != Selected)
				{
					TreeView.SelectedNode = value ? this : null;
				}
			}
		}

		public bool AllowCutResolved
		{
			get { return Override.Resolve(Override.AllowCut, TreeView as UltraTree, o => o.AllowCut); }
		}

		public bool AllowPasteResolved
		{
			get { return Override.Resolve(Override.AllowPaste, TreeView as UltraTree, o => o.AllowPaste); }
		}

		internal bool LabelEditResolved
		{
			get { return Override.Resolve(Override.LabelEdit, TreeView as UltraTree, o => o.LabelEdit); }
		}

		public void BringIntoView()
		{
			EnsureVisible();
		}

		/// <summary>
		/// Moves this node, Tag and children included, to the end of Target.
		/// </summary>
		public void Reposition(TreeNodesCollection Target)
		{
			Remove();
			Target.Add(this);
		}

		/// <summary>
		/// Copies Text, Tag and the Override values, not the children.
		/// </summary>
		public override object Clone()
		{
			UltraTreeNode Copy = new UltraTreeNode(null, Text);
			Copy.Tag = Tag;
			Copy.Override.CopyFrom(Override);
			return Copy;
		}

		private void OnImageChanged(object sender, EventArgs e)
		{
			object Image = Override.NodeAppearance.Image;
			ImageIndex = SelectedImageIndex = Image == null ? -1 : Convert.ToInt32(Image);
		}
	}

	/// <summary>
	/// The UltraTreeNode children of a tree or of a node.
	/// </summary>
	public class TreeNodesCollection : IEnumerable
	{
		private readonly TreeNodeCollection Inner;

		internal TreeNodesCollection(TreeNodeCollection Inner)
		{
			this.Inner = Inner;
		}

		public int Count
		{
			get { return Inner.Count; }
		}

		public UltraTreeNode this[int Index]
		{
			get { return (UltraTreeNode)Inner[Index]; }
		}

		public UltraTreeNode Add(string Key, string Text)
		{
			UltraTreeNode Node = new UltraTreeNode(Key, Text);
			Inner.Add(Node);
			return Node;
		}

		public void Add(UltraTreeNode Node)
		{
			Inner.Add(Node);
		}

		public void Remove(UltraTreeNode Node)
		{
			Inner.Remove(Node);
		}

		public IEnumerator GetEnumerator()
		{
			return Inner.GetEnumerator();
		}
	}

	/// <summary>
	/// Zero or one node: the tree has single selection.
	/// </summary>
	public class SelectedNodesCollection
	{
		private readonly UltraTreeNode Node;

		internal SelectedNodesCollection(UltraTreeNode Node)
		{
			this.Node = Node;
		}

		public int Count
		{
			get { return Node == null ? 0 : 1; }
		}

		public UltraTreeNode this[int Index]
		{
			get { return Index == 0 && Node != null ? Node : throw new ArgumentOutOfRangeException(nameof(Index)); }
		}
	}

	public class SelectEventArgs : EventArgs
	{
		internal SelectEventArgs(SelectedNodesCollection NewSelections)
		{
			this.NewSelections = NewSelections;
		}

		public SelectedNodesCollection NewSelections { get; }
	}

	public class BeforeCutEventArgs : EventArgs
	{
		internal BeforeCutEventArgs(SelectedNodesCollection Nodes)
		{
			this.Nodes = Nodes;
		}

		public SelectedNodesCollection Nodes { get; }
		public bool Cancel { get; set; }
	}

	public class BeforePasteEventArgs : EventArgs
	{
		internal BeforePasteEventArgs(UltraTreeNode ParentNode)
		{
			this.ParentNode = ParentNode;
		}

		public UltraTreeNode ParentNode { get; }
		public bool Cancel { get; set; }
	}

	public class AfterPasteEventArgs : EventArgs
	{
		internal AfterPasteEventArgs(SelectedNodesCollection Nodes)
		{
			this.Nodes = Nodes;
		}

		public SelectedNodesCollection Nodes { get; }
		public bool SelectPastedNodes { get; set; }
	}

	public delegate void SelectEventHandler(object sender, SelectEventArgs e);
	public delegate void BeforeCutEventHandler(object sender, BeforeCutEventArgs e);
	public delegate void BeforePasteEventHandler(object sender, BeforePasteEventArgs e);
	public delegate void AfterPasteEventHandler(object sender, AfterPasteEventArgs e);

	public class UltraTree : TreeView
	{
		/// <summary>The clipboard format of cut nodes, which the program checks for.</summary>
		private const string ClipFormat = "Infragistics.Win.UltraWinTree.TreeNodesCollection";

		private TreeNodesCollection NodesValue;
		private UltraTreeNode CutNode;
		private UltraTreeNode PressedNode;
		private bool Editing;

		public UltraTree()
		{
			// Editing is on for the TreeView and refused per node in OnBeforeLabelEdit.
			base.LabelEdit = true;
		}

		public new event SelectEventHandler AfterSelect;
		public event BeforeCutEventHandler BeforeCut;
		public event BeforePasteEventHandler BeforePaste;
		public event AfterPasteEventHandler AfterPaste;
		public event EventHandler SelectionDragStart;

		public Override Override { get; } = new Override();

		public new TreeNodesCollection Nodes
		{
			get { return NodesValue ?? (NodesValue = new TreeNodesCollection(base.Nodes)); }
		}

		public UltraTreeNode ActiveNode
		{
			get { return SelectedNode as UltraTreeNode; }
			set { SelectedNode = value; }
		}

		public SelectedNodesCollection SelectedNodes
		{
			get { return new SelectedNodesCollection(ActiveNode); }
		}

		public UltraTreeNode GetNodeFromPoint(Point ClientPoint)
		{
			return GetNodeAt(ClientPoint) as UltraTreeNode;
		}

		/// <summary>
		/// Removes the selected node, if it allows cut, and puts it on the clipboard.
		/// </summary>
		public void CutSelectedNodes()
		{
			UltraTreeNode Node = ActiveNode;
			if (Node == null || !Node.AllowCutResolved)
			{
				return;
			}
			BeforeCutEventArgs Args = new BeforeCutEventArgs(new SelectedNodesCollection(Node));
			BeforeCut?.Invoke(this, Args);
			if (Args.Cancel)
			{
				return;
			}
			Node.Remove();
			CutNode = Node;
			Clipboard.SetDataObject(new DataObject(ClipFormat, Node.Text));
		}

		/// <summary>
		/// Adds a copy (without Tag) of the cut node under the selected node, if it allows paste.
		/// </summary>
		public void PasteNodes()
		{
			IDataObject Data = Clipboard.GetDataObject();
			UltraTreeNode Parent = ActiveNode;
			if (CutNode == null || Parent == null || !Parent.AllowPasteResolved || Data == null || !Data.GetDataPresent(ClipFormat))
			{
				return;
			}
			BeforePasteEventArgs Before = new BeforePasteEventArgs(Parent);
			BeforePaste?.Invoke(this, Before);
			if (Before.Cancel)
			{
				return;
			}
			UltraTreeNode Copy = (UltraTreeNode)CutNode.Clone();
			Copy.Tag = null;
			Parent.Nodes.Add(Copy);
			AfterPasteEventArgs After = new AfterPasteEventArgs(new SelectedNodesCollection(Copy));
			AfterPaste?.Invoke(this, After);
			if (After.SelectPastedNodes)
			{
				Copy.Selected = true;
			}
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			AfterSelect?.Invoke(this, new SelectEventArgs(new SelectedNodesCollection(e.Node as UltraTreeNode)));
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			UltraTreeNode Node = e.Node as UltraTreeNode;
			e.CancelEdit = Node == null || !Node.LabelEditResolved;
			base.OnBeforeLabelEdit(e);
			Editing = !e.CancelEdit;
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			Editing = false;
			base.OnAfterLabelEdit(e);
		}

		/// <summary>
		/// While a node is renamed in place its keys go to the edit box, not to the menu shortcuts.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			return !Editing && base.ProcessCmdKey(ref m, keyData);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			PressedNode = GetNodeFromPoint(e.Location);
			base.OnMouseDown(e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			// Mono reports the node under the pointer once it has moved; the pressed node is the one dragged.
			UltraTreeNode Node = PressedNode ?? e.Item as UltraTreeNode;
			if (Node != null)
			{
				SelectedNode = Node;
				SelectionDragStart?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
