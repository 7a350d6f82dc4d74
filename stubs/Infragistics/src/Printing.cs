// Stand-in for Infragistics.Win.Printing and the grid's print document: written from the Fenrerix
// callers. Printing goes through System.Drawing.Printing.PrintDocument; the grid is printed as a
// table of its shown columns and rows under the header text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Imitates the Infragistics print documents on top of System.Drawing.Printing.PrintDocument. A
	/// grid printer hooks PrintPage for the length of one Print call and draws the grid's shown
	/// columns and rows, scaled to the margins, page after page.
	/// </summary>
	public class HeaderFooter
	{
		private readonly Appearance m_Appearance = new Appearance();
		public string TextLeft { get; set; }
		public string TextCenter { get; set; }
		public string TextRight { get; set; }
		public Appearance Appearance { get { return m_Appearance; } }
	}

	public class PageSection
	{
		public UIElementBorderStyle BorderStyle { get; set; }
	}

	/// <summary>
	/// This stub only stores the header, footer and page settings and draws none of them by itself.
	/// The real document prints them on each page.
	/// </summary>
	public class UltraPrintDocument : PrintDocument
	{
		private readonly HeaderFooter m_Header = new HeaderFooter();
		private readonly HeaderFooter m_Footer = new HeaderFooter();
		private readonly PageSection m_Page = new PageSection();
		public UltraPrintDocument() { }
		public UltraPrintDocument(IContainer container) { if (container != null) container.Add(this); }
		public HeaderFooter Header { get { return m_Header; } }
		public HeaderFooter Footer { get { return m_Footer; } }
		public PageSection Page { get { return m_Page; } }
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>A print document tied to a grid.</summary>
	public class UltraGridPrintDocument : Infragistics.Win.Printing.UltraPrintDocument
	{
		public UltraGridPrintDocument() { }
		public UltraGridPrintDocument(IContainer container) : base(container) { }
		public UltraGrid Grid { get; set; }
	}

	/// <summary>Lays the grid's shown columns and rows out on the pages of a print document.</summary>
	internal class GridPrinter
	{
		private readonly UltraGrid m_Grid;
		private readonly PrintDocument m_Document;
		private int m_NextRow;

		public GridPrinter(UltraGrid grid, PrintDocument document)
		{
			m_Grid = grid;
			m_Document = document;
		}

		public void Print()
		{
			m_NextRow = 0;
			m_Document.PrintPage += PrintPage;
			try { m_Document.Print(); }
			finally { m_Document.PrintPage -= PrintPage; }
		}

		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.MarginBounds;
			float y = bounds.Top;
			Infragistics.Win.Printing.UltraPrintDocument ultraDocument = m_Document as Infragistics.Win.Printing.UltraPrintDocument;
			using (Font font = new Font(m_Grid.Font.FontFamily, 9f))
			using (Font bold = new Font(m_Grid.Font.FontFamily, 9f, FontStyle.Bold))
			{
				float lineHeight = bold.GetHeight(g) + 2;
				if (ultraDocument != null && !string.IsNullOrEmpty(ultraDocument.Header.TextCenter))
				{
					SizeF size = g.MeasureString(ultraDocument.Header.TextCenter, bold);
					g.DrawString(ultraDocument.Header.TextCenter, bold, Brushes.Black, bounds.Left + (bounds.Width - size.Width) / 2, y);
					y += lineHeight * 2;
				}
				List<UltraGridColumn> columns = m_Grid.VisibleColumns();
				float totalWidth = 0;
				foreach (UltraGridColumn column in columns) totalWidth += column.Width;
				float scale = totalWidth > bounds.Width ? bounds.Width / totalWidth : 1f;
				float x = bounds.Left;
				foreach (UltraGridColumn column in columns)
				{
					g.DrawString(Fit(g, column.Header.Caption, bold, column.Width * scale), bold, Brushes.Black, x, y);
					x += column.Width * scale;
				}
				y += lineHeight;
				g.DrawLine(Pens.Black, bounds.Left, y, bounds.Left + totalWidth * scale, y);
				while (m_NextRow < m_Grid.Rows.Count && y + lineHeight <= bounds.Bottom)
				{
					UltraGridRow row = m_Grid.Rows[m_NextRow++];
					x = bounds.Left;
					foreach (UltraGridColumn column in columns)
					{
						g.DrawString(Fit(g, row.Cells[column].Text, font, column.Width * scale), font, Brushes.Black, x, y);
						x += column.Width * scale;
					}
					y += lineHeight;
				}
			}
			e.HasMorePages = m_NextRow < m_Grid.Rows.Count;
		}

		// The text cut to the column's width: Mono draws nothing on a printer page in a layout rectangle.
		private static string Fit(Graphics g, string text, Font font, float width)
		{
			while (text.Length > 0 && g.MeasureString(text, font).Width > width) text = text.Substring(0, text.Length - 1);
			return text;
		}
	}
}
