// Stand-in for the DataDynamics ActiveReports report engine: the document that Run lays out, its
// pages of placed texts (positions in inches from the page's top left).
using System;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Document
{
	public class Document
	{
		private string m_Name;
		private List<Page> m_Pages = new List<Page>();

		public Document(string name)
		{
			m_Name = name;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public List<Page> Pages
		{
			get { return m_Pages; }
		}
	}

	public class Page
	{
		public readonly float Width;
		public readonly float Height;
		public readonly List<PageItem> Items = new List<PageItem>();

		public Page(float width, float height)
		{
			Width = width;
			Height = height;
		}

		// The page's texts as lines: the items that share a top, left to right.
		internal List<List<PageItem>> Lines()
		{
			List<PageItem> items = new List<PageItem>(Items);
			items.Sort(delegate(PageItem a, PageItem b) { return a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left); });
			List<List<PageItem>> lines = new List<List<PageItem>>();
			foreach (PageItem item in items)
			{
				if (lines.Count == 0 || lines[lines.Count - 1][0].Top != item.Top)
					lines.Add(new List<PageItem>());
				lines[lines.Count - 1].Add(item);
			}
			return lines;
		}
	}

	public class PageItem
	{
		public readonly float Left;
		public readonly float Top;
		public readonly float Width;
		public readonly string Text;

		public PageItem(float left, float top, float width, string text)
		{
			Left = left;
			Top = top;
			Width = width;
			Text = text;
		}
	}
}
