// Stand-in for Infragistics.Win.UltraWinStatusBar: written from the Fenrerix callers. The status
// bar is a StatusStrip; each panel is a label on it, and a button panel raises ButtonClick.
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode { Default, Fixed, Adjustable, Automatic, Spring }
	public enum PanelStyle { Default, Text, AutoStatusText, Button, StateButton, ControlContainer, Date, Time, KeyState, Marquee, MDIList, Progress, CursorPosition }

	public delegate void PanelEventHandler(object sender, PanelEventArgs e);

	public class PanelEventArgs : EventArgs
	{
		public PanelEventArgs(UltraStatusPanel panel) { Panel = panel; }
		public UltraStatusPanel Panel { get; private set; }
	}

	/// <summary>One panel of the status bar: a ToolStripStatusLabel.</summary>
	public class UltraStatusPanel
	{
		internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();
		private PanelSizingMode m_SizingMode;
		private PanelStyle m_Style;
		private int m_Width;

		public UltraStatusPanel()
		{
			Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Label.BorderSides = ToolStripStatusLabelBorderSides.All;
			Label.BorderStyle = Border3DStyle.SunkenOuter;
		}
		public string Key { get; set; }
		public string Text { get { return Label.Text; } set { Label.Text = value; } }
		public string ToolTipText { get { return Label.ToolTipText; } set { Label.ToolTipText = value; } }
		public bool Visible { get { return Label.Available; } set { Label.Available = value; } }
		public bool Enabled { get { return Label.Enabled; } set { Label.Enabled = value; } }
		public PanelSizingMode SizingMode
		{
			get { return m_SizingMode; }
			set { m_SizingMode = value; Label.Spring = value == PanelSizingMode.Spring; }
		}
		public PanelStyle Style
		{
			get { return m_Style; }
			// Only Button has any effect here, by raising the border. Unlike Infragistics, the
			// Date, Time, Progress and other styles show no date, time or progress bar.
			set { m_Style = value; Label.BorderStyle = value == PanelStyle.Button ? Border3DStyle.Raised : Border3DStyle.SunkenOuter; }
		}
		public int Width
		{
			get { return m_Width; }
			set
			{
				m_Width = value;
				Label.AutoSize = value <= 0;
				if (value > 0) Label.Width = value;
			}
		}
		/// <summary>
		/// These are stored only. The stub draws no panel border or appearance from them, unlike
		/// Infragistics.
		/// </summary>
		public UIElementBorderStyle BorderStyle { get; set; }
		public Appearance Appearance { get; set; }
	}

	public class StatusPanelsCollection : CollectionBase
	{
		private readonly UltraStatusBar m_Bar;
		internal StatusPanelsCollection(UltraStatusBar bar) { m_Bar = bar; }
		public UltraStatusPanel this[int index] { get { return (UltraStatusPanel)List[index]; } }
		public UltraStatusPanel this[string key]
		{
			get
			{
				foreach (UltraStatusPanel panel in List) if (panel.Key == key) return panel;
				throw new ArgumentException("No panel with the key " + key);
			}
		}
		public UltraStatusPanel Add(string key)
		{
			UltraStatusPanel panel = new UltraStatusPanel();
			panel.Key = key;
			List.Add(panel);
			return panel;
		}
		public void AddRange(UltraStatusPanel[] panels) { foreach (UltraStatusPanel panel in panels) List.Add(panel); }
		protected override void OnInsertComplete(int index, object value) { m_Bar.AddPanel((UltraStatusPanel)value); }
		protected override void OnRemoveComplete(int index, object value) { m_Bar.Items.Remove(((UltraStatusPanel)value).Label); }
	}

	public class UltraStatusBar : StatusStrip
	{
		private readonly StatusPanelsCollection m_Panels;
		public event PanelEventHandler ButtonClick;
		public UltraStatusBar()
		{
			m_Panels = new StatusPanelsCollection(this);
			SizingGrip = false;
		}
		public StatusPanelsCollection Panels { get { return m_Panels; } }
		/// <summary>
		/// These are kept but never applied to the panels in this stub.
		/// </summary>
		public UIElementBorderStyle BorderStylePanel { get; set; }
		public Appearance PanelAppearance { get; set; }

		internal void AddPanel(UltraStatusPanel panel)
		{
			Items.Add(panel.Label);
			panel.Label.Click += delegate
			{
				if (panel.Style == PanelStyle.Button && panel.Enabled && ButtonClick != null) ButtonClick(this, new PanelEventArgs(panel));
			};
		}
	}
}
