/*
 * Holds the saved list views and the window bounds as serializable settings, where each view has a
 * name, sort field and direction, sized columns and group-by fields. The startup view is kept by
 * moving it to the front of ViewList and setting a flag. StartupView falls back to a default view
 * when there is no startup view or when the project's configuration cannot label its fields. New
 * views get names built from a counter, checked against existing names without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenrerix
{
	[Serializable()] public class ViewSettings
	{
		public List<View> ViewList;

		public int Top;
		public int Left;
		public int Height;
		public int Width;

		/// <summary>
		/// True only while ViewList[0] is the view chosen as the startup view.
		/// </summary>
		private bool m_ThereIsAStartupView = false;

		/// <summary>
		/// Marked for the XML serializer to skip, so it keeps its initial value of 30 after
		/// loading.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()] public int MaximumViewCount = 30;

		private View m_DefaultView = null;

		public ViewSettings()
		{
			this.ViewList = new List<View>();
		}

		public string StartupViewName
		{
			get
			{
				if (this.m_ThereIsAStartupView)
					return (this.ViewList[0]).Name;
				else
					return "";
			}
			set
			{
				// An unknown name clears the flag and leaves the list order unchanged.
				m_ThereIsAStartupView = false;
				for (int i = 0; i < this.ViewList.Count; i++)
				{
					if ((this.ViewList[i]).Name == value)
					{
						View V = this.ViewList[i];
						this.ViewList.RemoveAt(i);
						this.ViewList.Insert(0, V);
						m_ThereIsAStartupView = true;
						break;
					}
				}
			}
		}

		public View StartupView(ProblemReportConfiguration problemReportConfiguration)
		{
			// Falls back when no startup view is set, or when the first view names a field or sort
			// field the project cannot label.
			if (this.StartupViewName == "")
				return this.DefaultView;
			else if ((this.ViewList[0]).IsValidForProject(problemReportConfiguration))
				return this.ViewList[0];
			else
				return this.DefaultView;
		}

		public View GetView(string viewName)
		{
			foreach (View V in this.ViewList)
			{
				if (V.Name == viewName)
					return V;
			}
			return null;
		}

		public View DefaultView
		{
			get
			{
				// Built on first use and reused after that, unless replaced through the setter.
				if (this.m_DefaultView == null)
					this.m_DefaultView = MakeDefaultView();
				return this.m_DefaultView;
			}
			set
			{
				this.m_DefaultView = value;
			}
		}

		public bool ViewNameAlreadyInUse(string viewName)
		{
			foreach (View V in this.ViewList)
			{
				// Compares after lowercasing, so names differing only in case count as duplicates,
				// unlike GetView, which matches case exactly.
				if (viewName.ToLower() == V.Name.ToLower())
					return true;
			}
			return false;
		}

		// Returns an empty string if the limit has been reached
		public string GenerateUniqueViewName()
		{
			// Returns the lowest free number; for example, with the first and second untitled
			// names taken, it returns the third.
			for (int i = 1; i <= MaximumViewCount; i++)
			{
				string ViewName = Program.Text.UntitledView + i;
				if (!(ViewNameAlreadyInUse(ViewName)))
					return ViewName;
			}
			return "";
		}

		/// <summary>
		/// Builds a view of five columns with fixed widths, sorted by Number ascending.
		/// </summary>
		public static View MakeDefaultView()
		{
			View V = new View();
			V.SortField = "Number";
			V.SortDirection = SortDirection.Ascending;
			ViewField fld = new ViewField("Number", 53);
			V.ViewFields.Add(fld);
			fld = new ViewField("Status", 74);
			V.ViewFields.Add(fld);
			fld = new ViewField("Priority", 51);
			V.ViewFields.Add(fld);
			fld = new ViewField("Title", 389);
			V.ViewFields.Add(fld);
			fld = new ViewField("Assigned To", 95);
			V.ViewFields.Add(fld);
			return V;
		}
	}

	[Serializable()] public class View
	{
		private string m_Name;
		private SortDirection m_SortDirection;
		private string m_SortField = "Number";
		private List<ViewField> m_Viewfields = new List<ViewField>();
		private List<string> m_GroupByList = new List<string>();

		public View()
		{
		}

		public string Name
		{
			get
			{
				return this.m_Name;
			}
			set
			{
				this.m_Name = value;
			}
		}

		public string SortField
		{
			get
			{
				return this.m_SortField;
			}
			set
			{
				this.m_SortField = value;
			}
		}

		public SortDirection SortDirection
		{
			get
			{
				return this.m_SortDirection;
			}
			set
			{
				this.m_SortDirection = value;
			}
		}

		public List<ViewField> ViewFields
		{
			get
			{
				return this.m_Viewfields;
			}
			set
			{
				this.m_Viewfields = value;
			}
		}

		public List<string> GroupByList
		{
			get
			{
				return m_GroupByList;
			}
			set
			{
				m_GroupByList = value;
			}
		}

		public bool FieldIsInView(string fieldName)
		{
			foreach (ViewField VF in this.m_Viewfields)
			{
				if (VF.Name.ToLower() == fieldName.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		public ViewField GetViewField(string fieldName)
		{
			foreach (ViewField VF in this.m_Viewfields)
			{
				if (VF.Name.ToLower() == fieldName.ToLower())
				{
					return VF;
				}
			}
			return null;
		}

		public void CopyView(View view)
		{
			this.Name = view.Name;
			this.SortField = view.SortField;
			this.SortDirection = view.SortDirection;
			// Copies the list references, so both views then share the same ViewFields and
			// GroupByList lists.
			this.ViewFields = view.ViewFields;
			this.GroupByList = view.GroupByList;
		}

		public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration)
		{
			return (this.FirstInvalidField(problemReportConfiguration) == "");
		}

		public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
		{
			string FieldLabel;
			foreach (ViewField VF in this.ViewFields)
			{
				// Joins the project's label and the standard label, so the result is empty only
				// when neither source has a label.
				FieldLabel = problemReportConfiguration.GetFieldLabel(VF.Name) + StandardFields.GetFieldLabel(VF.Name);
				if (FieldLabel == "")
				{
					// StatusID is exempt, so it is never reported as invalid.
					if (VF.Name != "StatusID")
						return VF.Name;
				}
			}
			// The sort field is checked only after every column has passed.
			FieldLabel = problemReportConfiguration.GetFieldLabel(this.SortField) + StandardFields.GetFieldLabel(this.SortField);
			if (FieldLabel == "")
			{
				if (this.SortField != "StatusID")
					return this.SortField;
			}
			return "";
		}
	}

	[Serializable()] public class ViewField
	{

		private string m_Name;
		private int m_Width;

		public ViewField()
		{
		}

		public ViewField(string name, int width)
		{
			this.m_Name = name;
			this.m_Width = width;
		}

		public string Name
		{
			get
			{
				return this.m_Name;
			}
			set
			{
				this.m_Name = value;
			}
		}

		public int Width
		{
			get
			{
				return this.m_Width;
			}
			set
			{
				this.m_Width = value;
			}
		}
	}
}
