// Stand-in for the DataDynamics ActiveReports report engine, which can't be had here: a report reads
// its layout (.rpx: sections of named TextBox/Label controls, positions in inches), takes named items,
// and Run lays the detail section out once for each row of the named item "database" (its rows come
// through IListSource), page by page, into Document. The layout format is this stand-in's own:
//   <Report><Section Name="PageHeader|Detail|PageFooter" Height="0.25">
//     <TextBox Name="..." Text="..." DataField="..." Left="0" Top="0" Width="1" Visible="False" /> ...
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
	public class ActiveReport3
	{
		private string m_Name = "";
		private PageSettings m_PageSettings = new PageSettings();
		private float m_PrintWidth = 6.5f;
		private SectionCollection m_Sections = new SectionCollection();
		private Dictionary<string, object> m_NamedItems = new Dictionary<string, object>();
		private Document.Document m_Document = new Document.Document("");
		private static Graphics s_Graphics = Graphics.FromImage(new Bitmap(1, 1));
		private static Font s_Font = new Font(FontFamily.GenericSansSerif, 9f);

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public PageSettings PageSettings
		{
			get { return m_PageSettings; }
		}

		public float PrintWidth
		{
			get { return m_PrintWidth; }
			set { m_PrintWidth = value; }
		}

		public SectionCollection Sections
		{
			get { return m_Sections; }
		}

		public Document.Document Document
		{
			get { return m_Document; }
		}

		// The licence key is a placeholder: it is taken and nothing is checked.
		public void SetLicense(string key)
		{
		}

		public void AddNamedItem(string name, object item)
		{
			m_NamedItems[name] = item;
		}

		public void LoadLayout(string fileName)
		{
			XmlDocument layout = new XmlDocument();
			layout.Load(fileName);
			m_Sections = new SectionCollection();
			foreach (XmlElement sectionElement in layout.DocumentElement.SelectNodes("Section"))
			{
				Section section = new Section(sectionElement.GetAttribute("Name"), Inches(sectionElement, "Height", 0.25f));
				foreach (XmlElement controlElement in sectionElement.SelectNodes("*"))
				{
					ARControl control = controlElement.Name == "Label" ? (ARControl)new Label() : new TextBox();
					control.Name = controlElement.GetAttribute("Name");
					control.Text = controlElement.GetAttribute("Text");
					control.DataField = controlElement.GetAttribute("DataField");
					control.Left = Inches(controlElement, "Left", 0);
					control.Top = Inches(controlElement, "Top", 0);
					control.Width = Inches(controlElement, "Width", 1);
					control.Visible = controlElement.GetAttribute("Visible") != "False";
					section.Controls.Add(control);
				}
				m_Sections.Add(section);
			}
		}

		private static float Inches(XmlElement element, string attribute, float defaultValue)
		{
			string value = element.GetAttribute(attribute);
			return value == "" ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		// Lays out the page header, as many detail rows as fit and the page footer on each page,
		// until every row of the "database" item is placed; a report without rows gets one page.
		public void Run()
		{
			IList rows = new object[0];
			object database;
			if (m_NamedItems.TryGetValue("database", out database) && database is IListSource)
				rows = ((IListSource)database).GetList();

			Section header = m_Sections["PageHeader"];
			Section detail = m_Sections["Detail"];
			Section footer = m_Sections["PageFooter"];
			float footerTop = m_PageSettings.PaperHeight - m_PageSettings.Margins.Bottom - (footer == null ? 0 : footer.Height);

			m_Document = new Document.Document(m_Name);
			int row = 0;
			do
			{
				Page page = new Page(m_PageSettings.PaperWidth, m_PageSettings.PaperHeight);
				float top = m_PageSettings.Margins.Top;
				top = Place(page, header, null, top);
				int firstRow = row;
				while (detail != null && row < rows.Count && (row == firstRow || top + Height(detail, rows[row]) <= footerTop))
				{
					top = Place(page, detail, rows[row], top);
					row++;
				}
				Place(page, footer, null, footerTop);
				m_Document.Pages.Add(page);
			} while (detail != null && row < rows.Count);
		}

		private float Place(Page page, Section section, object row, float top)
		{
			if (section == null)
				return top;
			foreach (ARControl control in section.Controls)
			{
				if (control.Visible)
					page.Items.Add(new PageItem(m_PageSettings.Margins.Left + control.Left, top + control.Top, control.Width, Text(control, row)));
			}
			return top + Height(section, row);
		}

		// A text that wraps to more lines than its section's height holds grows the section (as CanGrow
		// does in ActiveReports), so the sections below it move down.
		private static float Height(Section section, object row)
		{
			float height = section.Height;
			foreach (ARControl control in section.Controls)
			{
				if (control.Visible)
					height = Math.Max(height, control.Top + s_Graphics.MeasureString(Text(control, row), s_Font, (int)(control.Width * 96)).Height / 96);
			}
			return height;
		}

		private static string Text(ARControl control, object row)
		{
			if (row == null || control.DataField == "")
				return control.Text;
			PropertyDescriptor field = TypeDescriptor.GetProperties(row)[control.DataField];
			return field == null ? "" : Convert.ToString(field.GetValue(row), CultureInfo.CurrentCulture);
		}
	}

	public class PageSettings
	{
		private Margins m_Margins = new Margins();
		public float PaperWidth = 8.5f;
		public float PaperHeight = 11f;

		public Margins Margins
		{
			get { return m_Margins; }
		}
	}

	public class Margins
	{
		public float Left = 1f;
		public float Right = 1f;
		public float Top = 1f;
		public float Bottom = 1f;
	}

	public class Section
	{
		private string m_Name;
		private float m_Height;
		private ControlCollection m_Controls = new ControlCollection();

		public Section(string name, float height)
		{
			m_Name = name;
			m_Height = height;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public float Height
		{
			get { return m_Height; }
		}

		public ControlCollection Controls
		{
			get { return m_Controls; }
		}
	}

	public class SectionCollection : List<Section>
	{
		// A section that the layout doesn't have is null.
		public Section this[string name]
		{
			get { return Find(delegate(Section s) { return s.Name == name; }); }
		}
	}

	public class ControlCollection : List<ARControl>
	{
		// A control that the section doesn't have is null.
		public ARControl this[string name]
		{
			get { return Find(delegate(ARControl c) { return c.Name == name; }); }
		}
	}

	public abstract class ARControl
	{
		public string Name = "";
		public string DataField = "";
		public float Left;
		public float Top;
		public float Width;
		public bool Visible = true;
		private string m_Text = "";

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
	}

	public class TextBox : ARControl
	{
	}

	public class Label : ARControl
	{
	}
}
