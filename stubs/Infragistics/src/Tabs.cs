// Stand-in for Infragistics.Win.UltraWinTabControl (and the UltraWinTabs settings): written from the
// Fenrerix callers. The tab control is a panel with a TabControl strip of the tabs' captions across
// the top; each tab's page is a panel that fills the rest and shows while its tab is active. The
// Tabs collection keeps the order tabs were added in; VisibleIndex is their place on the strip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
	public enum MultiRowSelectionStyle { Default, SelectLastRow, RetainRowPositions }
}

namespace Infragistics.Win.UltraWinTabControl
{
	public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);
	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
	public delegate void TabMovedEventHandler(object sender, TabMovedEventArgs e);

	public class ActiveTabChangedEventArgs : EventArgs
	{
		public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previous) { Tab = tab; PreviousActiveTab = previous; }
		public UltraTab Tab { get; private set; }
		public UltraTab PreviousActiveTab { get; private set; }
	}

	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab tab, UltraTab previous) { Tab = tab; PreviousSelectedTab = previous; }
		public UltraTab Tab { get; private set; }
		public UltraTab PreviousSelectedTab { get; private set; }
	}

	public class TabMovedEventArgs : EventArgs
	{
		public TabMovedEventArgs(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; private set; }
	}

	/// <summary>The page of controls that a tab shows.</summary>
	public class UltraTabPageControl : Panel
	{
		public UltraTab Tab { get; internal set; }
	}

	/// <summary>Controls shown on every tab (none of the forms puts any there).</summary>
	public class UltraTabSharedControlsPage : Panel
	{
		/// <summary>
		/// This page is always hidden here, so no control on it shows. Infragistics shows this
		/// page's controls on every tab.
		/// </summary>
		public UltraTabSharedControlsPage() { Visible = false; }
	}

	public class UltraTab
	{
		private string m_Text = "";
		private bool m_Visible = true;
		private UltraTabPageControl m_TabPage;
		internal UltraTabControl Control;

		public UltraTab() { }
		public UltraTab(string key) { Key = key; }
		public string Key { get; set; }
		public object Tag { get; set; }
		/// <summary>
		/// Neither the tooltip nor the appearance is shown on the strip in this stub.
		/// </summary>
		public string ToolTipText { get; set; }
		public Appearance Appearance { get; set; }
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; if (Control != null) Control.LayTabs(); }
		}
		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; if (Control != null) Control.LayTabs(); }
		}
		public UltraTabPageControl TabPage
		{
			get { return m_TabPage; }
			set { m_TabPage = value; if (value != null) value.Tab = this; }
		}
		public int Index { get { return Control == null ? -1 : Control.Tabs.IndexOf(this); } }
		/// <summary>The tab's place on the strip; setting it moves the tab there.</summary>
		public int VisibleIndex
		{
			get { return Control == null ? -1 : Control.Order.IndexOf(this); }
			set { if (Control != null) Control.Move(this, value); }
		}
		/// <summary>Setting it makes this the control's active (and selected) tab.</summary>
		public bool Active
		{
			get { return Control != null && Control.ActiveTab == this; }
			set { if (value && Control != null) Control.ActiveTab = this; }
		}
		public bool Selected { get { return Active; } set { Active = value; } }
		/// <summary>Moves the tab to just before or after another tab on the strip.</summary>
		public void Reposition(UltraTab tab, RelativePosition position)
		{
			if (Control == null || tab == null || tab == this || tab.Control != Control) return;
			List<UltraTab> others = new List<UltraTab>(Control.Order);
			others.Remove(this);
			Control.Move(this, others.IndexOf(tab) + (position == RelativePosition.After ? 1 : 0));
		}
	}

	public class UltraTabsCollection : CollectionBase
	{
		private readonly UltraTabControl m_Control;
		internal UltraTabsCollection(UltraTabControl control) { m_Control = control; }
		public UltraTab this[int index] { get { return (UltraTab)List[index]; } }
		public UltraTab this[string key]
		{
			get
			{
				foreach (UltraTab tab in List) if (tab.Key == key) return tab;
				throw new ArgumentException("No tab with the key " + key);
			}
		}
		public int Add(UltraTab tab) { return List.Add(tab); }
		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab(key);
			tab.Text = text;
			List.Add(tab);
			return tab;
		}
		public void AddRange(UltraTab[] tabs) { foreach (UltraTab tab in tabs) List.Add(tab); }
		public void Remove(UltraTab tab) { List.Remove(tab); }
		public int IndexOf(UltraTab tab) { return List.IndexOf(tab); }
		public bool Exists(string key) { foreach (UltraTab tab in List) if (tab.Key == key) return true; return false; }
		protected override void OnInsertComplete(int index, object value) { m_Control.Added((UltraTab)value); }
		protected override void OnRemoveComplete(int index, object value) { m_Control.Removed((UltraTab)value); }
		protected override void OnClearComplete() { m_Control.Cleared(); }
	}

	public class UltraTabControl : Panel, ISupportInitialize
	{
		private readonly UltraTabsCollection m_Tabs;
		internal readonly List<UltraTab> Order = new List<UltraTab>();
		private readonly TabControl m_Strip = new TabControl();
		private UltraTab m_ActiveTab;
		private bool m_Laying;

		public event ActiveTabChangedEventHandler ActiveTabChanged;
		public event SelectedTabChangedEventHandler SelectedTabChanged;
		public event TabMovedEventHandler TabMoved;

		public UltraTabControl()
		{
			m_Tabs = new UltraTabsCollection(this);
			m_Strip.Dock = DockStyle.Top;
			m_Strip.Height = m_Strip.Font.Height + 14;
			m_Strip.TabStop = false;
			m_Strip.SelectedIndexChanged += delegate
			{
				if (!m_Laying && m_Strip.SelectedIndex >= 0) Activate(ShownTabs()[m_Strip.SelectedIndex]);
			};
			Controls.Add(m_Strip);
		}

		public void BeginInit() { }
		public void EndInit() { LayTabs(); }
		/// <summary>
		/// BeginUpdate and EndUpdate do nothing here, while Infragistics suspends painting of the
		/// control between them.
		/// </summary>
		public void BeginUpdate() { }
		public void EndUpdate() { }

		public UltraTabsCollection Tabs { get { return m_Tabs; } }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public UltraTab ActiveTab { get { return m_ActiveTab; } set { Activate(value); } }
		public UltraTab SelectedTab { get { return m_ActiveTab; } set { Activate(value); } }
		/// <summary>
		/// These settings are stored only. Whatever they say, the strip cannot be dragged to move
		/// tabs, shows no tooltips and no tab list button, and keeps one row of tabs, unlike
		/// Infragistics, where they take effect.
		/// </summary>
		public bool AllowTabMoving { get; set; }
		public bool ShowToolTips { get; set; }
		public DefaultableBoolean ShowTabListButton { get; set; }
		public DefaultableBoolean ShowPartialTabs { get; set; }
		public int TabsPerRow { get; set; }
		public int MaxVisibleTabRows { get; set; }
		public MultiRowSelectionStyle MultiRowSelectionStyle { get; set; }
		/// <summary>
		/// These appearances are kept but not drawn.
		/// </summary>
		public Appearance Appearance { get; set; }
		public Appearance ClientAreaAppearance { get; set; }

		/// <summary>Pages fill the space under the strip.</summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is UltraTabPageControl)
			{
				e.Control.Dock = DockStyle.Fill;
				e.Control.Visible = ((UltraTabPageControl)e.Control).Tab != null && ((UltraTabPageControl)e.Control).Tab == m_ActiveTab;
				// The strip docks first (last child), so the page fills what it leaves.
				m_Strip.SendToBack();
			}
		}

		private List<UltraTab> ShownTabs()
		{
			List<UltraTab> tabs = new List<UltraTab>();
			foreach (UltraTab tab in Order) if (tab.Visible) tabs.Add(tab);
			return tabs;
		}

		internal void Added(UltraTab tab)
		{
			tab.Control = this;
			if (tab.TabPage == null) tab.TabPage = new UltraTabPageControl();
			Order.Add(tab);
			if (tab.TabPage.Parent != this) Controls.Add(tab.TabPage);
			// The first tab is active from the start, as the designer's forms expect.
			if (m_ActiveTab == null) m_ActiveTab = tab;
			LayTabs();
		}

		internal void Removed(UltraTab tab)
		{
			Order.Remove(tab);
			tab.Control = null;
			if (tab.TabPage != null) Controls.Remove(tab.TabPage);
			if (m_ActiveTab == tab)
			{
				m_ActiveTab = null;
				List<UltraTab> tabs = ShownTabs();
				if (tabs.Count > 0) Activate(tabs[0]);
			}
			LayTabs();
		}

		internal void Cleared()
		{
			foreach (UltraTab tab in Order)
			{
				tab.Control = null;
				if (tab.TabPage != null) Controls.Remove(tab.TabPage);
			}
			Order.Clear();
			m_ActiveTab = null;
			LayTabs();
		}

		internal void Move(UltraTab tab, int index)
		{
			Order.Remove(tab);
			Order.Insert(Math.Max(0, Math.Min(index, Order.Count)), tab);
			LayTabs();
			if (TabMoved != null) TabMoved(this, new TabMovedEventArgs(tab));
		}

		private void Activate(UltraTab tab)
		{
			if (tab == m_ActiveTab) return;
			UltraTab previous = m_ActiveTab;
			m_ActiveTab = tab;
			LayTabs();
			if (SelectedTabChanged != null) SelectedTabChanged(this, new SelectedTabChangedEventArgs(tab, previous));
			if (ActiveTabChanged != null) ActiveTabChanged(this, new ActiveTabChangedEventArgs(tab, previous));
		}

		/// <summary>Lays the strip's captions in the tabs' order and shows the active tab's page.</summary>
		internal void LayTabs()
		{
			m_Laying = true;
			try
			{
				List<UltraTab> tabs = ShownTabs();
				while (m_Strip.TabPages.Count > tabs.Count) m_Strip.TabPages.RemoveAt(m_Strip.TabPages.Count - 1);
				while (m_Strip.TabPages.Count < tabs.Count) m_Strip.TabPages.Add(new TabPage());
				for (int i = 0; i < tabs.Count; i++) m_Strip.TabPages[i].Text = tabs[i].Text;
				int active = tabs.IndexOf(m_ActiveTab);
				if (active >= 0 && m_Strip.SelectedIndex != active) m_Strip.SelectedIndex = active;
				foreach (UltraTab tab in Order)
					if (tab.TabPage != null) tab.TabPage.Visible = tab == m_ActiveTab;
			}
			finally
			{
				m_Laying = false;
			}
		}
	}
}
