// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport: written from the Fenrerix callers. The
// exporter writes the grid's shown columns and rows, as shown, to an Excel XML spreadsheet
// (SpreadsheetML, which Excel opens), numbers as numbers and everything else as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public class UltraGridExcelExporter
	{
		private const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

		/// <summary>
		/// Returns nothing, where the library's Export returns the Workbook it built.
		/// </summary>
		public void Export(UltraGrid grid, string fileName)
		{
			List<UltraGridColumn> columns = grid.VisibleColumns();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartDocument();
				writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				writer.WriteStartElement("Workbook", SpreadsheetNamespace);
				writer.WriteAttributeString("xmlns", "ss", null, SpreadsheetNamespace);
				writer.WriteStartElement("Worksheet", SpreadsheetNamespace);
				writer.WriteAttributeString("ss", "Name", SpreadsheetNamespace, "Sheet1");
				writer.WriteStartElement("Table", SpreadsheetNamespace);
				writer.WriteStartElement("Row", SpreadsheetNamespace);
				foreach (UltraGridColumn column in columns) WriteCell(writer, column.Header.Caption);
				writer.WriteEndElement();
				foreach (UltraGridRow row in grid.Rows)
				{
					if (row.Hidden) continue;
					writer.WriteStartElement("Row", SpreadsheetNamespace);
					foreach (UltraGridColumn column in columns)
					{
						object value = grid.DisplayValue(column, row.Cells[column].Value);
						WriteCell(writer, value);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		private static void WriteCell(XmlWriter writer, object value)
		{
			writer.WriteStartElement("Cell", SpreadsheetNamespace);
			writer.WriteStartElement("Data", SpreadsheetNamespace);
			bool isNumber = value is int || value is short || value is long || value is float || value is double || value is decimal || value is byte;
			writer.WriteAttributeString("ss", "Type", SpreadsheetNamespace, isNumber ? "Number" : "String");
			// Dates become text in the current culture's short date and time, where the library
			// writes date cells.
			if (value is DateTime) value = ((DateTime)value).ToString("g", CultureInfo.CurrentCulture);
			writer.WriteString(isNumber ? Convert.ToString(value, CultureInfo.InvariantCulture) : Convert.ToString(value));
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
