// Stand-in for Infragistics.Win.UltraWinDock: written from the Fenrerix callers. The dock manager
// docks each dock area's panes at the left or right of its host form: the pane's control, or the
// designer's docking area panel that holds it, is docked there at the area's width.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
	public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }

	public abstract class DockablePaneBase
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public Size Size { get; set; }
	}

	/// <summary>A pane holding one control.</summary>
	public class DockableControlPane : DockablePaneBase
	{
		public DockableControlPane() { }
		public DockableControlPane(Guid id, Guid parentId, int parentIndex, Guid dockedParentId, int dockedIndex) { }
		public Control Control { get; set; }
		public string TextTab { get; set; }
		public string ToolTipCaption { get; set; }
		public string ToolTipTab { get; set; }
		/// <summary>Shows the pane's control and the panels that hold it.</summary>
		public void Show()
		{
			for (Control control = Control; control != null && !(control is Form); control = control.Parent) control.Visible = true;
		}
		public Size FlyoutSize { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
	}

	public class DockablePanesCollection : CollectionBase
	{
		public DockablePaneBase this[int index] { get { return (DockablePaneBase)List[index]; } }
		public void AddRange(DockablePaneBase[] panes) { foreach (DockablePaneBase pane in panes) List.Add(pane); }
	}

	/// <summary>An area along one side of the host that holds panes.</summary>
	public class DockAreaPane : DockablePaneBase
	{
		private readonly DockablePanesCollection m_Panes = new DockablePanesCollection();
		public DockAreaPane(DockedLocation location) { DockedLocation = location; }
		public DockAreaPane(DockedLocation location, Guid id) : this(location) { }
		public DockedLocation DockedLocation { get; set; }
		public ChildPaneStyle ChildPaneStyle { get; set; }
		public Guid DockedBefore { get; set; }
		public DockablePanesCollection Panes { get { return m_Panes; } }
	}

	public class DockAreasCollection : CollectionBase
	{
		public DockAreaPane this[int index] { get { return (DockAreaPane)List[index]; } }
		public void AddRange(DockAreaPane[] areas) { foreach (DockAreaPane area in areas) List.Add(area); }
	}

	public class ControlPanesCollection
	{
		private readonly DockAreasCollection m_Areas;
		internal ControlPanesCollection(DockAreasCollection areas) { m_Areas = areas; }
		public DockableControlPane this[string key]
		{
			get
			{
				foreach (DockAreaPane area in m_Areas)
					foreach (DockablePaneBase pane in area.Panes)
						if (pane is DockableControlPane && pane.Key == key) return (DockableControlPane)pane;
				throw new ArgumentException("No pane with the key " + key);
			}
		}
	}

	public class UltraDockManager : Component, ISupportInitialize
	{
		private readonly DockAreasCollection m_DockAreas = new DockAreasCollection();
		public ControlPanesCollection ControlPanes { get { return new ControlPanesCollection(m_DockAreas); } }
		public UltraDockManager() { }
		public UltraDockManager(IContainer container) { if (container != null) container.Add(this); }
		public DockAreasCollection DockAreas { get { return m_DockAreas; } }
		public Control HostControl { get; set; }
		public void BeginInit() { }

		/// <summary>Docks every area's panes on the host.</summary>
		public void EndInit()
		{
			if (HostControl == null) return;
			foreach (DockAreaPane area in m_DockAreas)
			{
				DockStyle dock = area.DockedLocation == DockedLocation.DockedLeft ? DockStyle.Left
					: area.DockedLocation == DockedLocation.DockedRight ? DockStyle.Right
					: area.DockedLocation == DockedLocation.DockedTop ? DockStyle.Top : DockStyle.Bottom;
				foreach (DockablePaneBase pane in area.Panes)
				{
					Control control = pane is DockableControlPane ? ((DockableControlPane)pane).Control : null;
					if (control == null) continue;
					if (control.Parent == null)
					{
						WindowDockingArea holder = new WindowDockingArea();
						holder.Controls.Add(control);
						HostControl.Controls.Add(holder);
					}
					// The control fills its holders; the outermost holder docks on the host.
					control.Dock = DockStyle.Fill;
					Control outer = control;
					while (outer.Parent != null && outer.Parent != HostControl)
					{
						outer = outer.Parent;
						outer.Dock = DockStyle.Fill;
					}
					if (outer.Parent == null) continue;
					outer.Dock = dock;
					if (dock == DockStyle.Left || dock == DockStyle.Right) outer.Width = area.Size.Width > 0 ? area.Size.Width : 150;
					else outer.Height = area.Size.Height > 0 ? area.Size.Height : 150;
					outer.Visible = true;
				}
			}
		}
	}

	/// <summary>The designer's panel holding a docked window.</summary>
	public class WindowDockingArea : Panel
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>The designer's panel holding a pane's control.</summary>
	public class DockableWindow : Panel
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>Where unpinned panes would show as tabs: panes stay pinned here, so it stays empty.</summary>
	public class UnpinnedTabArea : Control
	{
		public UnpinnedTabArea() { Size = Size.Empty; Visible = false; }
		public UltraDockManager Owner { get; set; }
	}

	public class AutoHideControl : Control
	{
		public AutoHideControl() { Size = Size.Empty; Visible = false; }
		public UltraDockManager Owner { get; set; }
	}
}
