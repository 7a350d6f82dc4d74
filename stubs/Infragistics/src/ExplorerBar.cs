// Stand-in for Infragistics.Win.UltraWinExplorerBar: written from the Fenrerix callers (the form
// designer's toolbox). The explorer bar is a ListView of its groups' items, with their texts (the
// key when no text is set) and small images; the item clicked becomes the checked item.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum ItemDragStyle { Default, None, Allow }
	public enum ItemSortType { None, Ascending, Descending }
	public enum GroupStyle { Default, LargeImages, SmallImages, SmallImagesWithText, ControlContainer }
	public enum ItemStyle { Default, Button, StateButton, Label, Separator }
	public enum UltraExplorerBarStyle { ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
	public enum UltraExplorerBarViewStyle { Default, Office2000, Office2003, Office2007, XP, VisualStudio2005, XPExplorerBar }
	public enum UltraExplorerBarAction { CollapseAll, ExpandAll, UncheckItem, CheckItem, ExpandGroup, ActivateNextItem, ActivatePreviousItem }

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDoubleClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemEventArgs e);

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		public UltraExplorerBarItem Item { get; private set; }
	}

	public class AppearancesSmall
	{
		private Appearance m_Appearance;
		/// <summary>Made on first use, as the library does.</summary>
		public Appearance Appearance { get { return m_Appearance ?? (m_Appearance = new Appearance()); } set { m_Appearance = value; } }
		public Appearance HotTrackAppearance { get; set; }
	}

	public class ItemSettings
	{
		private readonly AppearancesSmall m_AppearancesSmall = new AppearancesSmall();
		/// <summary>
		/// Of these settings and those of GroupSettings, the bar reads only an item's
		/// AppearancesSmall.Appearance, for its image index; in the library they govern dragging,
		/// editing, dropping, sorting and how items and groups are drawn.
		/// </summary>
		public ItemDragStyle AllowDragCopy { get; set; }
		public ItemDragStyle AllowDragMove { get; set; }
		public DefaultableBoolean AllowEdit { get; set; }
		public ItemStyle Style { get; set; }
		public AppearancesSmall AppearancesSmall { get { return m_AppearancesSmall; } }
	}

	public class GroupSettings
	{
		private readonly AppearancesSmall m_AppearancesSmall = new AppearancesSmall();
		public DefaultableBoolean AllowEdit { get; set; }
		public DefaultableBoolean AllowItemDrop { get; set; }
		public DefaultableBoolean AllowDrag { get; set; }
		public DefaultableBoolean AllowItemUncheck { get; set; }
		public ItemSortType ItemSort { get; set; }
		public GroupStyle Style { get; set; }
		public AppearancesSmall AppearancesSmall { get { return m_AppearancesSmall; } }
	}

	public class UltraExplorerBarItem
	{
		private readonly ItemSettings m_Settings = new ItemSettings();
		private bool m_Checked;
		internal UltraExplorerBarGroup Group;
		internal ListViewItem ListItem;

		public UltraExplorerBarItem() { }
		public UltraExplorerBarItem(string key) { Key = key; }
		public string Key { get; set; }
		private string m_Text;
		/// <summary>Shown at once in the bar's list.</summary>
		public string Text { get { return m_Text; } set { m_Text = value; if (ListItem != null) ListItem.Text = value; } }
		public string ToolTipText { get; set; }
		public object Tag { get; set; }
		public ItemSettings Settings { get { return m_Settings; } }
		/// <summary>The settings in force: the item's style, else the bar's.</summary>
		public ItemSettings SettingsResolved { get { return m_Settings; } }
		public bool Checked
		{
			get { return m_Checked; }
			set
			{
				if (m_Checked == value) return;
				m_Checked = value;
				if (Group != null && Group.Bar != null) Group.Bar.OnCheckedChanged(this);
			}
		}
	}

	public class UltraExplorerBarItemsCollection : CollectionBase
	{
		private readonly UltraExplorerBarGroup m_Group;
		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { m_Group = group; }
		public UltraExplorerBarItem this[int index] { get { return (UltraExplorerBarItem)List[index]; } }
		public UltraExplorerBarItem this[string key]
		{
			get
			{
				foreach (UltraExplorerBarItem item in List) if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase)) return item;
				throw new ArgumentException("No item with the key " + key);
			}
		}
		public UltraExplorerBarItem Add(string key, string text)
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem(key);
			item.Text = text;
			List.Add(item);
			return item;
		}
		public void AddRange(UltraExplorerBarItem[] items) { foreach (UltraExplorerBarItem item in items) List.Add(item); }
		protected override void OnInsertComplete(int index, object value)
		{
			((UltraExplorerBarItem)value).Group = m_Group;
			if (m_Group.Bar != null) m_Group.Bar.LayItems();
		}
	}

	public class UltraExplorerBarGroup
	{
		private readonly UltraExplorerBarItemsCollection m_Items;
		private readonly GroupSettings m_Settings = new GroupSettings();
		internal UltraExplorerBar Bar;
		public UltraExplorerBarGroup() { m_Items = new UltraExplorerBarItemsCollection(this); }
		public string Key { get; set; }
		public string Text { get; set; }
		public string ToolTipText { get; set; }
		public UltraExplorerBarItemsCollection Items { get { return m_Items; } }
		public GroupSettings Settings { get { return m_Settings; } }
		public UltraExplorerBarItem CheckedItem
		{
			get
			{
				foreach (UltraExplorerBarItem item in m_Items) if (item.Checked) return item;
				return null;
			}
			set { if (value != null) value.Checked = true; }
		}
	}

	public class UltraExplorerBarGroupsCollection : CollectionBase
	{
		private readonly UltraExplorerBar m_Bar;
		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar) { m_Bar = bar; }
		public UltraExplorerBarGroup this[int index] { get { return (UltraExplorerBarGroup)List[index]; } }
		public UltraExplorerBarGroup this[string key]
		{
			get
			{
				foreach (UltraExplorerBarGroup group in List) if (group.Key == key) return group;
				throw new ArgumentException("No group with the key " + key);
			}
		}
		public void AddRange(UltraExplorerBarGroup[] groups) { foreach (UltraExplorerBarGroup group in groups) List.Add(group); }
		protected override void OnInsertComplete(int index, object value)
		{
			((UltraExplorerBarGroup)value).Bar = m_Bar;
			m_Bar.LayItems();
		}
	}

	public class AppearancesCollection : CollectionBase
	{
		public int Add(Appearance appearance) { return List.Add(appearance); }
		/// <summary>The appearance a LinkedAppearance stands for, or the appearance itself.</summary>
		internal Appearance Resolve(Appearance appearance)
		{
			if (appearance is LinkedAppearance)
				foreach (Appearance linked in List) if (linked.Id == appearance.Id) return linked;
			return appearance;
		}
	}

	public class UltraExplorerBar : ListView, System.ComponentModel.ISupportInitialize
	{
		private readonly UltraExplorerBarGroupsCollection m_Groups;
		private readonly GroupSettings m_GroupSettings = new GroupSettings();
		private readonly ItemSettings m_ItemSettings = new ItemSettings();
		private readonly AppearancesCollection m_Appearances = new AppearancesCollection();
		private bool m_Laying;

		public event ItemClickEventHandler ItemClick;
		public event ItemDoubleClickEventHandler ItemDoubleClick;
		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

		public UltraExplorerBar()
		{
			m_Groups = new UltraExplorerBarGroupsCollection(this);
			View = System.Windows.Forms.View.List;
			MultiSelect = false;
			HideSelection = false;
			FullRowSelect = true;
		}
		public void BeginInit() { }
		public void EndInit() { LayItems(); }

		public UltraExplorerBarGroupsCollection Groups { get { return m_Groups; } }
		public GroupSettings GroupSettings { get { return m_GroupSettings; } }
		public ItemSettings ItemSettings { get { return m_ItemSettings; } }
		public AppearancesCollection Appearances { get { return m_Appearances; } }
		public Appearance Appearance { get; set; }
		public ImageList ImageListSmall { get { return SmallImageList; } set { SmallImageList = value; } }
		/// <summary>All groups' items show at once, so the selected group only names the one whose checked item counts.</summary>
		public UltraExplorerBarGroup SelectedGroup
		{
			get { return m_SelectedGroup ?? (m_Groups.Count > 0 ? m_Groups[0] : null); }
			set { m_SelectedGroup = value; }
		}
		private UltraExplorerBarGroup m_SelectedGroup;
		/// <summary>
		/// This and the five properties below are only stored; the bar never reads them, while the
		/// library's bar is drawn and behaves by them.
		/// </summary>
		public Color ImageTransparentColor { get; set; }
		public DefaultableBoolean AcceptsFocus { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public UltraExplorerBarStyle Style { get; set; }
		public UltraExplorerBarViewStyle ViewStyle { get; set; }
		public DefaultableBoolean UseLargeGroupHeaderImages { get; set; }

		public UltraExplorerBarItem ItemFromPoint(int x, int y)
		{
			ListViewItem listItem = GetItemAt(x, y);
			return listItem == null ? null : (UltraExplorerBarItem)listItem.Tag;
		}
		public UltraExplorerBarItem ItemFromPoint(Point point) { return ItemFromPoint(point.X, point.Y); }

		/// <summary>
		/// Only UncheckItem does anything here, unchecking every item of every group; the library's
		/// other actions, such as expanding or collapsing groups and checking or moving to items,
		/// are ignored, and true is returned for every action.
		/// </summary>
		public bool PerformAction(UltraExplorerBarAction action)
		{
			if (action == UltraExplorerBarAction.UncheckItem)
				foreach (UltraExplorerBarGroup group in m_Groups)
					foreach (UltraExplorerBarItem item in group.Items) item.Checked = false;
			return true;
		}

		/// <summary>Lists every group's items, with the image index of their small appearance.</summary>
		internal void LayItems()
		{
			m_Laying = true;
			BeginUpdate();
			Items.Clear();
			foreach (UltraExplorerBarGroup group in m_Groups)
				foreach (UltraExplorerBarItem item in group.Items)
				{
					ListViewItem listItem = new ListViewItem(string.IsNullOrEmpty(item.Text) ? item.Key : item.Text);
					Appearance appearance = m_Appearances.Resolve(item.Settings.AppearancesSmall.Appearance);
					if (appearance != null && appearance.Image is int) listItem.ImageIndex = (int)appearance.Image;
					listItem.Tag = item;
					listItem.ToolTipText = item.ToolTipText;
					listItem.Selected = item.Checked;
					item.ListItem = listItem;
					Items.Add(listItem);
				}
			EndUpdate();
			m_Laying = false;
		}

		/// <summary>Only one item is checked at a time; it is the selected one.</summary>
		internal void OnCheckedChanged(UltraExplorerBarItem item)
		{
			if (item.Checked)
				foreach (UltraExplorerBarGroup group in m_Groups)
					foreach (UltraExplorerBarItem other in group.Items)
						if (other != item && other.Checked) other.Checked = false;
			if (!m_Laying && item.ListItem != null && item.ListItem.ListView == this) item.ListItem.Selected = item.Checked;
			if (ItemCheckStateChanged != null) ItemCheckStateChanged(this, new ItemEventArgs(item));
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (m_Laying || SelectedItems.Count == 0) return;
			((UltraExplorerBarItem)SelectedItems[0].Tag).Checked = true;
		}

		/// <summary>Raised on the press, so that a drag that the handler starts runs while the button is down.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			UltraExplorerBarItem item = ItemFromPoint(e.X, e.Y);
			if (e.Button == MouseButtons.Left && e.Clicks == 1 && item != null && ItemClick != null) ItemClick(this, new ItemEventArgs(item));
		}

		/// <summary>As on Windows, a drag runs only while a mouse button is down (Mono's would wait for the next press).</summary>
		public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return MouseButtons == MouseButtons.None ? DragDropEffects.None : base.DoDragDrop(data, allowedEffects);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			UltraExplorerBarItem item = ItemFromPoint(e.X, e.Y);
			if (item != null && ItemDoubleClick != null) ItemDoubleClick(this, new ItemEventArgs(item));
		}
	}
}
