// Stand-in for the DataDynamics ActiveReports report engine: the viewer control. It draws the
// document's pages one below the other, scaled by ReportViewer.Zoom, and scrolls them.
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports.Viewer
{
	public enum ViewType
	{
		Normal,
		Continuous,
		MultiPage
	}

	public class Viewer : UserControl
	{
		private Document.Document m_Document = new Document.Document("");
		private ReportViewer m_ReportViewer;
		private TableOfContents m_TableOfContents = new TableOfContents();
		private ToolStrip m_Toolbar = new ToolStrip();
		public int TabTitleLength;

		public Viewer()
		{
			m_ReportViewer = new ReportViewer(this);
			DoubleBuffered = true;
		}

		public Document.Document Document
		{
			get { return m_Document; }
			set { m_Document = value; ShowPages(); }
		}

		public ReportViewer ReportViewer
		{
			get { return m_ReportViewer; }
		}

		public TableOfContents TableOfContents
		{
			get { return m_TableOfContents; }
		}

		public ToolStrip Toolbar
		{
			get { return m_Toolbar; }
		}

		private float PixelsPerInch
		{
			get { return 96f * (float)m_ReportViewer.Zoom; }
		}

		internal void ShowPages()
		{
			float height = 0, width = 0;
			foreach (Page page in m_Document.Pages)
			{
				height += page.Height * PixelsPerInch + 10;
				width = Math.Max(width, page.Width * PixelsPerInch + 20);
			}
			AutoScrollMinSize = new Size((int)width, (int)height);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			float scale = PixelsPerInch;
			float y = 10 + AutoScrollPosition.Y;
			using (Font font = new Font(FontFamily.GenericSansSerif, 9f * (float)m_ReportViewer.Zoom))
			{
				foreach (Page page in m_Document.Pages)
				{
					float x = 10 + AutoScrollPosition.X;
					e.Graphics.FillRectangle(Brushes.White, x, y, page.Width * scale, page.Height * scale);
					e.Graphics.DrawRectangle(Pens.Gray, x, y, page.Width * scale, page.Height * scale);
					foreach (PageItem item in page.Items)
						e.Graphics.DrawString(item.Text, font, Brushes.Black, new RectangleF(x + item.Left * scale, y + item.Top * scale, item.Width * scale, (page.Height - item.Top) * scale));
					y += page.Height * scale + 10;
				}
			}
		}
	}

	public class ReportViewer
	{
		private Viewer m_Viewer;
		private double m_Zoom = 1;
		public Color BackColor;
		/// <summary>
		/// CurrentPage, BackColor, MultiplePageCols, MultiplePageRows and ViewType are kept but
		/// never read: OnPaint always stacks every page, whereas ActiveReports shows one page in
		/// Normal view and a grid of pages in MultiPage view.
		/// </summary>
		public int CurrentPage;
		public int MultiplePageCols;
		public int MultiplePageRows;
		public ViewType ViewType;

		internal ReportViewer(Viewer viewer)
		{
			m_Viewer = viewer;
		}

		public double Zoom
		{
			get { return m_Zoom; }
			set { m_Zoom = value; m_Viewer.ShowPages(); }
		}
	}

	public class TableOfContents
	{
		public string Text = "";
		public int Width;
	}
}
