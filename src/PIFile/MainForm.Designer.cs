namespace PIFile
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinToolbars;

	internal partial class MainForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			ButtonTool NewCateTool = new ButtonTool("NewCate");
			ButtonTool NewItemTool = new ButtonTool("NewItem");
			ButtonTool ModifyTool = new ButtonTool("Modify");
			ButtonTool DelTool = new ButtonTool("Del");
			ButtonTool ImportTool = new ButtonTool("Import");
			ButtonTool ExportTool = new ButtonTool("Export");
			ButtonTool ExitTool = new ButtonTool("Exit");
			ButtonTool ExpandAllTool = new ButtonTool("ExpandAll");
			ButtonTool CollapseAllTool = new ButtonTool("CollapseAll");
			ButtonTool OptionsTool = new ButtonTool("Options");
			ButtonTool FieldDescTool = new ButtonTool("FieldDesc");
			ButtonTool ChangePwdTool = new ButtonTool("ChangePwd");
			ButtonTool HelpContentTool = new ButtonTool("HelpContent");
			ButtonTool HelpKeysTool = new ButtonTool("HelpKeys");
			ButtonTool WebsiteTool = new ButtonTool("Website");
			ButtonTool SupportInfoTool = new ButtonTool("SupportInfo");
			ButtonTool AboutTool = new ButtonTool("About");
			ButtonTool MakeCopyTool = new ButtonTool("MakeCopy");
			ButtonTool CutTool = new ButtonTool("Cut");
			ButtonTool PasteTool = new ButtonTool("Paste");
			ButtonTool CopyValueTool = new ButtonTool("CopyValue");
			PopupMenuTool FileMenu = new PopupMenuTool("File");
			PopupMenuTool ViewMenu = new PopupMenuTool("View");
			PopupMenuTool ToolsMenu = new PopupMenuTool("Tools");
			PopupMenuTool HelpMenu = new PopupMenuTool("Help");
			PopupMenuTool TreePopupMenu = new PopupMenuTool("TreePopup");
			PopupMenuTool ListPopupMenu = new PopupMenuTool("ListPopup");
			UltraToolbar MainMenuBar = new UltraToolbar("MainMenu");
			this.BarMgr = new UltraToolbarsManager(this.components);
			this._MainForm_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			this.MainForm_Fill_Panel = new System.Windows.Forms.Panel();
			this.MainTree = new UltraTree();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.MainList = new System.Windows.Forms.ListView();
			this.Col1 = new System.Windows.Forms.ColumnHeader();
			this.Col2 = new System.Windows.Forms.ColumnHeader();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.NoteBox = new System.Windows.Forms.TextBox();
			this.MainStat = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.SecuTimer = new System.Windows.Forms.Timer(this.components);
			this.TreeIm = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.BarMgr)).BeginInit();
			this.MainForm_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BarMgr
			// 
			this.BarMgr.DockWithinContainer = this;
			NewCateTool.SharedProps.Caption = "New &Category...";
			NewCateTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			NewItemTool.SharedProps.Caption = "&New Item...";
			NewItemTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			ModifyTool.SharedProps.Caption = "&Modify...";
			ModifyTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			DelTool.SharedProps.Caption = "&Delete";
			DelTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Del;
			ImportTool.SharedProps.Caption = "&Import...";
			ImportTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			ExportTool.SharedProps.Caption = "&Export...";
			ExportTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			ExitTool.SharedProps.Caption = "E&xit";
			ExitTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			ExpandAllTool.SharedProps.Caption = "&Expand All";
			ExpandAllTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F7;
			CollapseAllTool.SharedProps.Caption = "&Collapse All";
			CollapseAllTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F8;
			OptionsTool.SharedProps.Caption = "&Options...";
			OptionsTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			FieldDescTool.SharedProps.Caption = "&Field Descriptions...";
			FieldDescTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			ChangePwdTool.SharedProps.Caption = "Change &Password...";
			ChangePwdTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			HelpContentTool.SharedProps.Caption = "&Help Contents";
			HelpContentTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
			HelpKeysTool.SharedProps.Caption = "&Keyboard Shortcuts";
			HelpKeysTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF1;
			WebsiteTool.SharedProps.Caption = "&Website";
			SupportInfoTool.SharedProps.Caption = "&Support Info";
			AboutTool.SharedProps.Caption = "&About...";
			MakeCopyTool.SharedProps.Caption = "Make Cop&y...";
			MakeCopyTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
			CutTool.SharedProps.Caption = "Cu&t";
			CutTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			PasteTool.SharedProps.Caption = "&Paste";
			PasteTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			CopyValueTool.SharedProps.Caption = "&Copy Value";
			CopyValueTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			FileMenu.SharedProps.Caption = "&File";
			FileMenu.Tools.AddRange(new ToolBase[] {
				NewCateTool, NewItemTool, ModifyTool, DelTool, ImportTool, ExportTool, ExitTool});
			ViewMenu.SharedProps.Caption = "&View";
			ViewMenu.Tools.AddRange(new ToolBase[] {
				ExpandAllTool, CollapseAllTool});
			ToolsMenu.SharedProps.Caption = "&Tools";
			ToolsMenu.Tools.AddRange(new ToolBase[] {
				OptionsTool, FieldDescTool, ChangePwdTool});
			HelpMenu.SharedProps.Caption = "&Help";
			HelpMenu.Tools.AddRange(new ToolBase[] {
				HelpContentTool, HelpKeysTool, WebsiteTool, SupportInfoTool, AboutTool});
			TreePopupMenu.SharedProps.Caption = "Tree";
			TreePopupMenu.Tools.AddRange(new ToolBase[] {
				MakeCopyTool, CutTool, PasteTool, ModifyTool, DelTool});
			ListPopupMenu.SharedProps.Caption = "List";
			ListPopupMenu.Tools.AddRange(new ToolBase[] {
				CopyValueTool});
			MainMenuBar.IsMainMenuBar = true;
			MainMenuBar.Tools.AddRange(new ToolBase[] {FileMenu, ViewMenu, ToolsMenu, HelpMenu});
			this.BarMgr.Toolbars.AddRange(new UltraToolbar[] {MainMenuBar});
			this.BarMgr.Tools.AddRange(new ToolBase[] {
				FileMenu, ViewMenu, ToolsMenu, HelpMenu, TreePopupMenu, ListPopupMenu,
				NewCateTool, NewItemTool, ModifyTool, DelTool, ImportTool, ExportTool,
				ExitTool, ExpandAllTool, CollapseAllTool, OptionsTool, FieldDescTool, ChangePwdTool,
				HelpContentTool, HelpKeysTool, WebsiteTool, SupportInfoTool, AboutTool, MakeCopyTool,
				CutTool, PasteTool, CopyValueTool});
			this.BarMgr.SetContextMenuUltra(this.MainTree, "TreePopup");
			this.BarMgr.SetContextMenuUltra(this.MainList, "ListPopup");
			this.BarMgr.ToolClick += new ToolClickEventHandler(this.BarMgr_ToolClick);
			this.BarMgr.BeforeToolDropdown += new BeforeToolDropdownEventHandler(this.BarMgr_BeforeToolDropdown);
			// 
			// _MainForm_Toolbars_Dock_Area_Left
			// 
			this._MainForm_Toolbars_Dock_Area_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
			this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.BarMgr;
			// 
			// _MainForm_Toolbars_Dock_Area_Right
			// 
			this._MainForm_Toolbars_Dock_Area_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
			this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.BarMgr;
			// 
			// _MainForm_Toolbars_Dock_Area_Top
			// 
			this._MainForm_Toolbars_Dock_Area_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
			this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.BarMgr;
			// 
			// _MainForm_Toolbars_Dock_Area_Bottom
			// 
			this._MainForm_Toolbars_Dock_Area_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
			this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.BarMgr;
			// 
			// MainForm_Fill_Panel
			// 
			this.MainForm_Fill_Panel.Controls.Add(this.MainList);
			this.MainForm_Fill_Panel.Controls.Add(this.splitter2);
			this.MainForm_Fill_Panel.Controls.Add(this.NoteBox);
			this.MainForm_Fill_Panel.Controls.Add(this.splitter1);
			this.MainForm_Fill_Panel.Controls.Add(this.MainTree);
			this.MainForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainForm_Fill_Panel.Name = "MainForm_Fill_Panel";
			this.MainForm_Fill_Panel.TabIndex = 0;
			// 
			// MainTree
			// 
			this.MainTree.AllowDrop = true;
			this.MainTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.MainTree.HideSelection = false;
			this.MainTree.ImageList = this.TreeIm;
			this.MainTree.Name = "MainTree";
			this.MainTree.Override.AllowCopy = Infragistics.Win.DefaultableBoolean.False;
			this.MainTree.Override.AllowCut = Infragistics.Win.DefaultableBoolean.False;
			this.MainTree.Override.AllowPaste = Infragistics.Win.DefaultableBoolean.True;
			this.MainTree.Override.LabelEdit = Infragistics.Win.DefaultableBoolean.True;
			this.MainTree.Size = new System.Drawing.Size(200, 400);
			this.MainTree.TabIndex = 0;
			this.MainTree.AfterSelect += new SelectEventHandler(this.MainTree_AfterSelect);
			this.MainTree.BeforePaste += new BeforePasteEventHandler(this.MainTree_BeforePaste);
			this.MainTree.AfterPaste += new AfterPasteEventHandler(this.MainTree_AfterPaste);
			this.MainTree.BeforeCut += new BeforeCutEventHandler(this.MainTree_BeforeCut);
			this.MainTree.SelectionDragStart += new System.EventHandler(this.MainTree_SelectionDragStart);
			this.MainTree.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.MainTree_QueryContinueDrag);
			this.MainTree.DragOver += new System.Windows.Forms.DragEventHandler(this.MainTree_DragOver);
			this.MainTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainTree_DragDrop);
			this.MainTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainTree_MouseDown);
			this.MainTree.DoubleClick += new System.EventHandler(this.MainTree_DoubleClick);
			// 
			// splitter1
			// 
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 400);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// MainList
			// 
			this.MainList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
															this.Col1,
															this.Col2});
			this.MainList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainList.FullRowSelect = true;
			this.MainList.HideSelection = false;
			this.MainList.MultiSelect = false;
			this.MainList.Name = "MainList";
			this.MainList.TabIndex = 2;
			this.MainList.View = System.Windows.Forms.View.Details;
			this.MainList.Click += new System.EventHandler(this.MainList_Click);
			// 
			// Col1
			// 
			this.Col1.Text = "Field";
			this.Col1.Width = 140;
			// 
			// Col2
			// 
			this.Col2.Text = "Value";
			this.Col2.Width = 260;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(400, 3);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// NoteBox
			// 
			this.NoteBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.NoteBox.Multiline = true;
			this.NoteBox.Name = "NoteBox";
			this.NoteBox.ReadOnly = true;
			this.NoteBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NoteBox.Size = new System.Drawing.Size(400, 96);
			this.NoteBox.TabIndex = 4;
			this.NoteBox.Text = "";
			// 
			// MainStat
			// 
			this.MainStat.Name = "MainStat";
			this.MainStat.TabIndex = 1;
			// 
			// SecuTimer
			// 
			this.SecuTimer.Interval = 300000;
			this.SecuTimer.Tick += new System.EventHandler(this.SecuTimer_Tick);
			// 
			// TreeIm
			// 
			this.TreeIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.TreeIm.ImageSize = new System.Drawing.Size(16, 16);
			this.TreeIm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeIm.ImageStream")));
			this.TreeIm.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(640, 440);
			this.Controls.Add(this.MainForm_Fill_Panel);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.MainStat);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PIFile";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.BarMgr)).EndInit();
			this.MainForm_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
