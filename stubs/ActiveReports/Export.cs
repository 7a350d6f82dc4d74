// Stand-in for the DataDynamics ActiveReports report engine: the exporters. Each writes the
// document's pages, line by line (the texts that share a top), in its format's plainest valid form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports.Export.Html
{
	public enum HtmlOutputType
	{
		HTML,
		DynamicHTML
	}

	public class HtmlExport
	{
		public string Title = "";
		/// <summary>
		/// Export never reads MultiPage or OutputType, so this stub always writes every page into
		/// the one file as plain tables, whereas ActiveReports writes a separate file for each page
		/// when MultiPage is set.
		/// </summary>
		public bool MultiPage;
		public HtmlOutputType OutputType = HtmlOutputType.HTML;

		// One table for each page, a row for each line.
		public void Export(Document.Document document, string filePath)
		{
			StringBuilder html = new StringBuilder();
			html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + SecurityElement.Escape(Title) + "</title></head><body>\n");
			foreach (Page page in document.Pages)
			{
				html.Append("<table>\n");
				foreach (List<PageItem> line in page.Lines())
				{
					html.Append("<tr>");
					foreach (PageItem item in line)
						html.Append("<td>" + SecurityElement.Escape(item.Text) + "</td>");
					html.Append("</tr>\n");
				}
				html.Append("</table>\n<hr>\n");
			}
			html.Append("</body></html>\n");
			File.WriteAllText(filePath, html.ToString(), new UTF8Encoding(false));
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Text
{
	public class TextExport
	{
		public Encoding Encoding = Encoding.UTF8;
		public string PageDelimiter = "";
		public bool SuppressEmptyLines = true;
		public string TextDelimiter = "\t";

		public void Export(Document.Document document, string filePath)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < document.Pages.Count; i++)
			{
				if (i > 0)
					text.Append(PageDelimiter);
				foreach (List<PageItem> line in document.Pages[i].Lines())
				{
					string joined = string.Join(TextDelimiter, line.ConvertAll(delegate(PageItem item) { return item.Text; }).ToArray());
					if (!SuppressEmptyLines || joined.Trim() != "")
						text.Append(joined + Environment.NewLine);
				}
			}
			File.WriteAllText(filePath, text.ToString(), Encoding);
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Rtf
{
	public class RtfExport
	{
		/// <summary>
		/// Export never reads EnableShapes, so the stub writes only the texts, whereas
		/// ActiveReports draws the report's lines and shapes into the RTF when it is set.
		/// </summary>
		public bool EnableShapes = true;

		// A paragraph for each line, its texts split by tabs; a page break between pages.
		public void Export(Document.Document document, string filePath)
		{
			StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\fs18\n");
			for (int i = 0; i < document.Pages.Count; i++)
			{
				if (i > 0)
					rtf.Append("\\page\n");
				foreach (List<PageItem> line in document.Pages[i].Lines())
				{
					for (int j = 0; j < line.Count; j++)
						rtf.Append((j > 0 ? "\\tab " : "") + Escape(line[j].Text));
					rtf.Append("\\par\n");
				}
			}
			rtf.Append("}\n");
			File.WriteAllText(filePath, rtf.ToString(), Encoding.ASCII);
		}

		private static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
					escaped.Append("\\" + c);
				else if (c > 127)
					escaped.Append("\\u" + (short)c + "?");
				else if (c == '\n')
					escaped.Append("\\line ");
				else if (c != '\r')
					escaped.Append(c);
			}
			return escaped.ToString();
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Pdf
{
	[Flags]
	public enum PdfPermissions
	{
		None = 0,
		AllowPrint = 4,
		AllowModify = 8,
		AllowCopy = 16,
		AllowModifyAnnotations = 32,
		AllowFillIn = 256,
		AllowAccessibleReaders = 512,
		AllowAssembly = 1024
	}

	public class PdfSecurity
	{
		// Kept as set; the plain document written here has no encryption to carry them.
		public PdfPermissions Permissions = PdfPermissions.AllowPrint | PdfPermissions.AllowModify | PdfPermissions.AllowCopy
			| PdfPermissions.AllowModifyAnnotations | PdfPermissions.AllowFillIn | PdfPermissions.AllowAccessibleReaders | PdfPermissions.AllowAssembly;
	}

	public class PdfExport
	{
		private PdfSecurity m_Security = new PdfSecurity();

		public PdfSecurity Security
		{
			get { return m_Security; }
		}

		// A PDF 1.4 file: catalog, page tree, Helvetica, and for each page one content stream
		// that draws its texts at their places (72 points an inch).
		public void Export(Document.Document document, string filePath)
		{
			Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
			MemoryStream pdf = new MemoryStream();
			List<long> offsets = new List<long>();
			int pageCount = document.Pages.Count;
			Action<string> write = delegate(string s) { byte[] b = latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
			Action<string> obj = delegate(string body) { offsets.Add(pdf.Length); write(offsets.Count + " 0 obj\n" + body + "\nendobj\n"); };

			write("%PDF-1.4\n");
			obj("<< /Type /Catalog /Pages 2 0 R >>");
			StringBuilder kids = new StringBuilder();
			for (int i = 0; i < pageCount; i++)
				kids.Append((4 + 2 * i) + " 0 R ");
			obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
			// Every text is drawn in this one Helvetica at 9 points, and characters above 255
			// become '?'; ActiveReports instead uses the report's own fonts, embedding them when
			// asked.
			obj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			foreach (Page page in document.Pages)
			{
				StringBuilder content = new StringBuilder("BT /F1 9 Tf\n");
				foreach (PageItem item in page.Items)
					content.Append(string.Format(CultureInfo.InvariantCulture, "1 0 0 1 {0:0.##} {1:0.##} Tm ({2}) Tj\n",
						item.Left * 72, (page.Height - item.Top) * 72 - 9, Escape(item.Text)));
				content.Append("ET");
				obj(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
					page.Width * 72, page.Height * 72, offsets.Count + 2));
				obj("<< /Length " + latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
			}
			long xref = pdf.Length;
			write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long offset in offsets)
				write(offset.ToString("0000000000") + " 00000 n \n");
			write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			File.WriteAllBytes(filePath, pdf.ToArray());
		}

		private static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '(' || c == ')' || c == '\\')
					escaped.Append('\\');
				escaped.Append(c < 32 ? ' ' : c > 255 ? '?' : c);
			}
			return escaped.ToString();
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Tiff
{
	// The client only creates it and sets Dither; nothing exports through it.
	public class TiffExport
	{
		public bool Dither;
	}
}

namespace DataDynamics.ActiveReports.Export.Xls
{
	public class XlsExport
	{
		public int Tweak;

		// An XML spreadsheet (the form that Excel opens from a .xls file): a row for each line of
		// every page, a text cell for each of its texts.
		public void Export(Document.Document document, string filePath)
		{
			StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n"
				+ "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n"
				+ "<Worksheet ss:Name=\"Report\"><Table>\n");
			foreach (Page page in document.Pages)
			{
				foreach (List<PageItem> line in page.Lines())
				{
					xml.Append("<Row>");
					foreach (PageItem item in line)
						xml.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(item.Text) + "</Data></Cell>");
					xml.Append("</Row>\n");
				}
			}
			xml.Append("</Table></Worksheet>\n</Workbook>\n");
			File.WriteAllText(filePath, xml.ToString(), new UTF8Encoding(false));
		}
	}
}
