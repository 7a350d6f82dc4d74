// Stand-in for Infragistics.Win.UltraWinToolbars: written from the Fenrerix callers. The manager
// shows its main menu bar as a MenuStrip and its other toolbars as ToolStrips on the form it docks
// within, and raises ToolClick with the clicked tool (and list item). Tools placed in toolbars and
// menus are instances: their caption, shortcut, state and sub-tools come from the manager's tool
// of the same key, as the designer code lays them out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyInMenus, TextOnlyAlways, ImageAndText, DefaultForToolType }
	public enum GrabHandleStyle { Default, None, Hidden, Standard, Caption }
	public enum MenuAnimationStyle { Default, None, Random, Unfold, Slide, Fade }
	public enum MenuMergeType { Default, Add, Replace, MergeItems, Remove, Never }
	public enum StateButtonMenuDisplayStyle { Default, DisplayToolImage, DisplayCheckmark, None }
	public enum VerticalDisplayStyle { Default, Top, Hide, Rotate }
	[Flags]
	public enum RuntimeCustomizationOptions { None = 0, AllowRuntimeCustomization = 1, AllowCustomizeDialog = 2, AllowAltClickToolDragging = 4, AllowImageEditing = 8 }

	public class AppearancesSmall
	{
		public Appearance Appearance { get; set; }
		public Appearance AppearanceOnToolbar { get; set; }
	}

	public class AppearancesLarge : AppearancesSmall { }

	/// <summary>The settings of a tool that every instance of it shows.</summary>
	public class SharedProps
	{
		private readonly ToolBase m_Tool;
		private string m_Caption = "";
		private bool m_Enabled = true;
		private bool m_Visible = true;
		private Shortcut m_Shortcut = Shortcut.None;
		private readonly AppearancesSmall m_AppearancesSmall = new AppearancesSmall();
		private readonly AppearancesLarge m_AppearancesLarge = new AppearancesLarge();
		internal SharedProps(ToolBase tool) { m_Tool = tool; }

		public string Caption { get { return m_Caption; } set { m_Caption = value ?? ""; m_Tool.Changed(); } }
		public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; m_Tool.Changed(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; m_Tool.Changed(); } }
		public Shortcut Shortcut { get { return m_Shortcut; } set { m_Shortcut = value; m_Tool.Changed(); } }
		private string m_ToolTipText;
		public string ToolTipText { get { return m_ToolTipText; } set { m_ToolTipText = value; m_Tool.Changed(); } }
		public string CustomizerCaption { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public int MergeOrder { get; set; }
		public MenuMergeType MergeType { get; set; }
		public AppearancesSmall AppearancesSmall { get { return m_AppearancesSmall; } }
		public AppearancesLarge AppearancesLarge { get { return m_AppearancesLarge; } }
		public int Width { get; set; }
	}

	/// <summary>Settings of one placement of a tool.</summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public int Width { get; set; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		private readonly ToolBase m_Tool;
		private readonly ListToolItem m_ListToolItem;
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { m_Tool = tool; m_ListToolItem = listToolItem; }
		public ToolBase Tool { get { return m_Tool; } }
		public ListToolItem ListToolItem { get { return m_ListToolItem; } }
	}

	public abstract class ToolBase
	{
		private readonly string m_Key;
		private readonly SharedProps m_SharedProps;
		private readonly InstanceProps m_InstanceProps = new InstanceProps();
		internal ToolsCollection Owner;

		protected ToolBase(string key)
		{
			m_Key = key;
			m_SharedProps = new SharedProps(this);
		}

		public string Key { get { return m_Key; } }
		public SharedProps SharedProps { get { return Root == this ? m_SharedProps : Root.SharedProps; } }
		public InstanceProps InstanceProps { get { return m_InstanceProps; } }
		public object Tag { get; set; }

		internal UltraToolbarsManager Manager { get { return Owner == null ? null : Owner.Manager; } }

		/// <summary>The manager's tool of this key, whose settings every instance shows.</summary>
		internal ToolBase Root
		{
			get
			{
				UltraToolbarsManager manager = Manager;
				if (manager == null || Owner == manager.Tools) return this;
				ToolBase root = manager.Tools.Find(m_Key);
				return root ?? this;
			}
		}

		internal void Changed()
		{
			UltraToolbarsManager manager = Manager;
			if (manager != null) manager.RefreshItems();
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	/// <summary>A button that toggles its checked state when clicked.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool m_Checked;
		public StateButtonTool(string key) : base(key) { }
		public StateButtonTool(string key, string optionSetKey) : base(key) { }
		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
		public bool Checked
		{
			get { return Root == this ? m_Checked : ((StateButtonTool)Root).Checked; }
			set
			{
				if (Root != this) { ((StateButtonTool)Root).Checked = value; return; }
				m_Checked = value;
				Changed();
			}
		}
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
	}

	/// <summary>Hosts a control on a toolbar.</summary>
	public class ControlContainerTool : ToolBase
	{
		private Control m_Control;
		public ControlContainerTool(string key) : base(key) { }
		public Control Control
		{
			get { return Root == this ? m_Control : ((ControlContainerTool)Root).Control; }
			set { m_Control = value; Changed(); }
		}
	}

	/// <summary>A menu (or a drop-down button on a toolbar) holding other tools.</summary>
	public class PopupMenuTool : ToolBase
	{
		private readonly ToolsCollection m_Tools;
		public PopupMenuTool(string key) : base(key) { m_Tools = new ToolsCollection(this); }
		public bool Checked { get; set; }
		public ToolsCollection Tools { get { return Root == this ? m_Tools : ((PopupMenuTool)Root).Tools; } }
	}

	/// <summary>A run of menu items, one for each list item, added at run time.</summary>
	public class ListTool : ToolBase
	{
		private readonly ListToolItemsCollection m_Items;
		public ListTool(string key) : base(key) { m_Items = new ListToolItemsCollection(this); }
		public ListToolItemsCollection ListToolItems { get { return Root == this ? m_Items : ((ListTool)Root).ListToolItems; } }
		public bool DisplayCheckmark { get; set; }
		public string MoreItemsText { get; set; }
	}

	public class ListToolItem
	{
		public ListToolItem(string key) : this(key, key, false) { }
		public ListToolItem(string key, string text, bool isChecked)
		{
			Key = key;
			Text = text;
			Checked = isChecked;
		}
		public string Key { get; private set; }
		public string Text { get; set; }
		public bool Checked { get; set; }
		public object Tag { get; set; }
	}

	public class ListToolItemsCollection : CollectionBase
	{
		private readonly ListTool m_Owner;
		internal ListToolItemsCollection(ListTool owner) { m_Owner = owner; }
		public ListToolItem this[int index] { get { return (ListToolItem)List[index]; } }
		public ListToolItem Add(string key, string text) { return Add(new ListToolItem(key, text, false)); }
		/// <summary>Adds an item; a key already in the list is refused with ArgumentException.</summary>
		public ListToolItem Add(ListToolItem item)
		{
			foreach (ListToolItem existing in List)
				if (existing.Key == item.Key) throw new ArgumentException("Key already exists: " + item.Key);
			List.Add(item);
			m_Owner.Changed();
			return item;
		}
		protected override void OnClearComplete() { m_Owner.Changed(); }
	}

	/// <summary>A drop-down box on a toolbar; its list comes from ValueList, its Text from what is typed or picked.</summary>
	public class ComboBoxTool : ToolBase
	{
		private ValueList m_ValueList = new ValueList();
		internal ToolStripComboBox Box;
		private string m_Text = "";
		public ComboBoxTool(string key) : base(key) { }
		public bool AutoComplete { get; set; }
		public DropDownStyle DropDownStyle { get; set; }
		public VerticalDisplayStyle VerticalDisplayStyle { get; set; }
		public ValueList ValueList
		{
			get { return Root == this ? m_ValueList : ((ComboBoxTool)Root).ValueList; }
			set { m_ValueList = value; }
		}
		public string Text
		{
			get
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				return root.Box != null ? root.Box.Text : root.m_Text;
			}
			set
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				root.m_Text = value ?? "";
				if (root.Box != null) root.Box.Text = root.m_Text;
			}
		}
		public object Value { get { return Text; } set { Text = Convert.ToString(value); } }

		/// <summary>Fills the box with the value list's texts before it drops down.</summary>
		internal void FillBox()
		{
			string text = Box.Text;
			Box.Items.Clear();
			foreach (ValueListItem item in ValueList.ValueListItems) Box.Items.Add(item.DisplayText);
			Box.Text = text;
		}
	}

	/// <summary>Tools by key: the manager's own tools, or the instances on a toolbar or in a menu.</summary>
	public class ToolsCollection : CollectionBase
	{
		private readonly object m_Owner;
		internal ToolsCollection(object owner) { m_Owner = owner; }

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (m_Owner is UltraToolbarsManager) return (UltraToolbarsManager)m_Owner;
				if (m_Owner is UltraToolbar) return ((UltraToolbar)m_Owner).Manager;
				if (m_Owner is ToolBase) return ((ToolBase)m_Owner).Manager;
				return null;
			}
		}

		public ToolBase this[int index] { get { return (ToolBase)List[index]; } }
		public ToolBase this[string key]
		{
			get
			{
				ToolBase tool = Find(key);
				if (tool == null) throw new ArgumentException("No tool with the key " + key);
				return tool;
			}
		}
		public bool Exists(string key) { return Find(key) != null; }
		internal ToolBase Find(string key)
		{
			foreach (ToolBase tool in List)
				if (tool.Key == key) return tool;
			return null;
		}
		public int Add(ToolBase tool) { return List.Add(tool); }
		public void AddRange(ToolBase[] tools) { foreach (ToolBase tool in tools) List.Add(tool); }
		public ToolBase AddTool(string key)
		{
			ToolBase root = Manager.Tools.Find(key);
			ToolBase instance = (ToolBase)Activator.CreateInstance(root.GetType(), key);
			List.Add(instance);
			return instance;
		}
		protected override void OnInsertComplete(int index, object value)
		{
			((ToolBase)value).Owner = this;
			UltraToolbarsManager manager = Manager;
			if (manager != null) manager.Rebuild();
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			((ToolBase)value).Owner = null;
			UltraToolbarsManager manager = Manager;
			if (manager != null) manager.Rebuild();
		}
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
		public UIElementBorderStyle BorderStyleDocked { get; set; }
	}

	/// <summary>A row of tools; the main menu bar shows as the form's menu.</summary>
	public class UltraToolbar
	{
		private readonly string m_Key;
		private readonly ToolsCollection m_Tools;
		private readonly ToolbarSettings m_Settings = new ToolbarSettings();
		private bool m_Visible = true;
		internal UltraToolbarsManager Manager;
		internal ToolStrip Strip;

		public UltraToolbar(string key)
		{
			m_Key = key;
			m_Tools = new ToolsCollection(this);
		}
		public string Key { get { return m_Key; } }
		public string Text { get; set; }
		public ToolsCollection Tools { get { return m_Tools; } }
		public ToolbarSettings Settings { get { return m_Settings; } }
		public bool IsMainMenuBar { get; set; }
		public bool ShowInToolbarList { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public DockedPosition DockedPosition { get; set; }
		public Size FloatingSize { get; set; }
		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; if (Strip != null) Strip.Visible = value; }
		}
	}

	public class UltraToolbarsCollection : CollectionBase
	{
		private readonly UltraToolbarsManager m_Manager;
		internal UltraToolbarsCollection(UltraToolbarsManager manager) { m_Manager = manager; }
		public UltraToolbar this[int index] { get { return (UltraToolbar)List[index]; } }
		public UltraToolbar this[string key]
		{
			get
			{
				foreach (UltraToolbar toolbar in List) if (toolbar.Key == key) return toolbar;
				throw new ArgumentException("No toolbar with the key " + key);
			}
		}
		public void AddRange(UltraToolbar[] toolbars) { foreach (UltraToolbar toolbar in toolbars) List.Add(toolbar); }
		protected override void OnInsertComplete(int index, object value)
		{
			((UltraToolbar)value).Manager = m_Manager;
			m_Manager.Rebuild();
		}
	}

	/// <summary>
	/// Keeps the tools and toolbars of a form and shows them as a MenuStrip (the main menu bar) and
	/// ToolStrips docked at the top of DockWithinContainer.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly ToolsCollection m_Tools;
		private readonly UltraToolbarsCollection m_Toolbars;
		private readonly ToolbarSettings m_ToolbarSettings = new ToolbarSettings();
		private Control m_Container;
		private bool m_Initializing;
		private bool m_Built;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager()
		{
			m_Tools = new ToolsCollection(this);
			m_Toolbars = new UltraToolbarsCollection(this);
		}
		public UltraToolbarsManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public ToolsCollection Tools { get { return m_Tools; } }
		public UltraToolbarsCollection Toolbars { get { return m_Toolbars; } }
		public ToolbarSettings ToolbarSettings { get { return m_ToolbarSettings; } }
		public ImageList ImageListSmall { get; set; }
		public int DesignerFlags { get; set; }
		public bool LockToolbars { get; set; }
		public bool MdiMergeable { get; set; }
		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public bool ShowQuickCustomizeButton { get; set; }
		public bool ShowFontNamesInFont { get; set; }
		public bool ShowToolTips { get; set; }
		public bool ShowShortcutsInToolTips { get; set; }
		public MenuAnimationStyle MenuAnimationStyle { get; set; }

		public Control DockWithinContainer
		{
			get { return m_Container; }
			set { m_Container = value; Rebuild(); }
		}

		public void BeginInit() { m_Initializing = true; }
		public void EndInit()
		{
			m_Initializing = false;
			Rebuild();
		}

		/// <summary>Right-clicking the control opens the popup menu tool of the given key.</summary>
		public void SetContextMenuUltra(Control control, string popupMenuKey)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Opening += delegate
			{
				ToolBase popup = m_Tools.Find(popupMenuKey);
				menu.Items.Clear();
				if (popup is PopupMenuTool) AddMenuItems(menu.Items, ((PopupMenuTool)popup).Tools);
			};
			// An empty strip does not open, so it holds a placeholder until Opening fills it.
			menu.Items.Add(popupMenuKey);
			control.ContextMenuStrip = menu;
		}

		/// <summary>Lays the strips on the container again from the toolbars and tools.</summary>
		internal void Rebuild()
		{
			if (m_Initializing || m_Container == null) return;
			m_Built = true;
			List<UltraToolbar> toolbars = new List<UltraToolbar>();
			foreach (UltraToolbar toolbar in m_Toolbars) toolbars.Add(toolbar);
			// Dock Top puts the control added last at the very top: add the lowest row first.
			toolbars.Sort((a, b) => b.DockedRow.CompareTo(a.DockedRow));
			m_Container.SuspendLayout();
			foreach (UltraToolbar toolbar in toolbars)
			{
				// The old strip is not disposed: that would dispose the controls it hosts.
				if (toolbar.Strip != null) m_Container.Controls.Remove(toolbar.Strip);
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Dock = DockStyle.Top;
				strip.Visible = toolbar.Visible;
				strip.ImageList = ImageListSmall;
				AddStripItems(strip.Items, toolbar.Tools, !toolbar.IsMainMenuBar);
				toolbar.Strip = strip;
				m_Container.Controls.Add(strip);
				if (toolbar.IsMainMenuBar && m_Container is Form) ((Form)m_Container).MainMenuStrip = (MenuStrip)strip;
			}
			m_Container.ResumeLayout();
			RefreshItems();
		}

		/// <summary>Shows the current caption, state and list items on every item made so far.</summary>
		internal void RefreshItems()
		{
			if (!m_Built || m_Initializing) return;
			foreach (UltraToolbar toolbar in m_Toolbars)
				if (toolbar.Strip != null) RefreshItems(toolbar.Strip.Items);
		}

		private void RefreshItems(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				ToolBase tool = item.Tag as ToolBase;
				if (tool == null) continue;
				SharedProps props = tool.SharedProps;
				if (!(item is ToolStripControlHost)) item.Text = props.Caption;
				if (!(item is ToolStripMenuItem)) item.ToolTipText = props.ToolTipText ?? props.Caption.Replace("&", "");
				item.Enabled = props.Enabled;
				item.Available = props.Visible;
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
					if (props.Shortcut != Shortcut.None) menuItem.ShortcutKeys = (Keys)props.Shortcut;
					if (tool is StateButtonTool) menuItem.Checked = ((StateButtonTool)tool).Checked;
				}
				if (item is ToolStripButton && tool is StateButtonTool) ((ToolStripButton)item).Checked = ((StateButtonTool)tool).Checked;
				if (item is ToolStripDropDownItem) RefreshItems(((ToolStripDropDownItem)item).DropDownItems);
			}
		}

		/// <summary>Toolbar items: buttons, drop-down buttons for menus, combo boxes, labels, hosted controls.</summary>
		private void AddStripItems(ToolStripItemCollection items, ToolsCollection tools, bool isToolbar)
		{
			foreach (ToolBase instance in tools)
			{
				ToolBase tool = instance.Root;
				if (instance.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
				// The menu bar shows menus and buttons as menu items; hosted controls and labels as on a toolbar.
				if (!isToolbar && !(tool is ControlContainerTool) && !(tool is LabelTool))
				{
					AddMenuItem(items, instance);
					continue;
				}
				ToolStripItem item;
				if (tool is PopupMenuTool)
				{
					ToolStripDropDownButton button = new ToolStripDropDownButton();
					FillDropDown(button, (PopupMenuTool)tool);
					item = button;
				}
				else if (tool is ComboBoxTool)
				{
					ComboBoxTool comboTool = (ComboBoxTool)tool;
					string text = comboTool.Text;
					ToolStripComboBox box = new ToolStripComboBox();
					box.DropDownStyle = comboTool.DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
					comboTool.Box = box;
					box.Text = text;
					box.DropDown += delegate { comboTool.FillBox(); };
					// Picking an entry of the list clicks the tool.
					box.ComboBox.SelectionChangeCommitted += delegate { box.Text = Convert.ToString(box.SelectedItem); OnClick(tool, null); };
					box.ToolTipText = tool.SharedProps.ToolTipText;
					item = box;
				}
				else if (tool is ControlContainerTool)
				{
					Control control = ((ControlContainerTool)tool).Control;
					if (control == null) continue;
					item = new ToolStripControlHost(control);
				}
				else if (tool is LabelTool)
				{
					item = new ToolStripLabel();
				}
				else if (tool is ListTool)
				{
					foreach (ListToolItem listItem in ((ListTool)tool).ListToolItems) items.Add(ListItem((ListTool)tool, listItem));
					continue;
				}
				else
				{
					ToolStripButton button = new ToolStripButton();
					button.Click += delegate { OnClick(tool, null); };
					item = button;
				}
				SetImage(item, tool);
				// The tree's toolbar images are blank placeholders, so a toolbar button shows its caption too.
				if (item.Image != null && !(tool is PopupMenuTool)) item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				item.Tag = instance;
				items.Add(item);
			}
		}

		private void AddMenuItems(ToolStripItemCollection items, ToolsCollection tools)
		{
			foreach (ToolBase instance in tools)
			{
				if (instance.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
				AddMenuItem(items, instance);
			}
		}

		private void AddMenuItem(ToolStripItemCollection items, ToolBase instance)
		{
			ToolBase tool = instance.Root;
			if (tool is ListTool)
			{
				foreach (ListToolItem listItem in ((ListTool)tool).ListToolItems) items.Add(ListItem((ListTool)tool, listItem));
				return;
			}
			if (tool is ControlContainerTool || tool is ComboBoxTool) return;
			ToolStripMenuItem item = new ToolStripMenuItem(tool.SharedProps.Caption);
			item.Tag = instance;
			// A shortcut counts only when the item has it as it is added to its menu.
			if (tool.SharedProps.Shortcut != Shortcut.None) item.ShortcutKeys = (Keys)tool.SharedProps.Shortcut;
			if (tool is PopupMenuTool)
			{
				FillDropDown(item, (PopupMenuTool)tool);
			}
			else if (!(tool is LabelTool))
			{
				item.Click += delegate { OnClick(tool, null); };
			}
			SetImage(item, tool);
			items.Add(item);
		}

		/// <summary>
		/// The menu's items are made at once, so their shortcuts work, and made again each time it
		/// opens, so list items added at run time show.
		/// </summary>
		private void FillDropDown(ToolStripDropDownItem item, PopupMenuTool popup)
		{
			AddMenuItems(item.DropDownItems, popup.Tools);
			item.DropDownOpening += delegate
			{
				// Disposing the old items also drops their shortcuts.
				List<ToolStripItem> old = new List<ToolStripItem>();
				foreach (ToolStripItem oldItem in item.DropDownItems) old.Add(oldItem);
				item.DropDownItems.Clear();
				foreach (ToolStripItem oldItem in old) oldItem.Dispose();
				AddMenuItems(item.DropDownItems, popup.Tools);
				RefreshItems(item.DropDownItems);
			};
		}

		private ToolStripMenuItem ListItem(ListTool tool, ListToolItem listItem)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(listItem.Text);
			item.Checked = tool.DisplayCheckmark && listItem.Checked;
			item.Click += delegate { OnClick(tool, listItem); };
			return item;
		}

		private void SetImage(ToolStripItem item, ToolBase tool)
		{
			Appearance appearance = tool.SharedProps.AppearancesSmall.Appearance;
			if (appearance == null || appearance.Image == null) return;
			if (appearance.Image is Image) item.Image = (Image)appearance.Image;
			else if (appearance.Image is int && ImageListSmall != null && (int)appearance.Image < ImageListSmall.Images.Count)
				item.Image = ImageListSmall.Images[(int)appearance.Image];
		}

		private void OnClick(ToolBase tool, ListToolItem listItem)
		{
			if (!tool.SharedProps.Enabled) return;
			if (tool is StateButtonTool) ((StateButtonTool)tool).Checked = !((StateButtonTool)tool).Checked;
			if (ToolClick != null) ToolClick(this, new ToolClickEventArgs(tool, listItem));
		}
	}

	/// <summary>Marks where a form's toolbars dock; the strips themselves dock on the form.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition m_DockedPosition;
		public UltraToolbarsDockArea() { Size = Size.Empty; }
		public UltraToolbarsManager ToolbarsManager { get; set; }
		public DockedPosition DockedPosition
		{
			get { return m_DockedPosition; }
			set
			{
				m_DockedPosition = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
					: value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : DockStyle.None;
				Size = Size.Empty;
			}
		}
		// The toolbars are strips on the form itself, so a dock area takes no room of its own.
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, 0, 0, specified);
		}
	}
}
