/*
 * Keeps saved list views for problem reports, each giving field names with widths, a sort field
 * and direction and a group-by list, along with window position and size. ViewSettings holds the
 * views in a list and marks a startup view by moving it to index 0 and setting a flag. StartupView
 * returns that first view only when every field it uses resolves to a label, and otherwise falls
 * back to a default view built on first use. View matches field names case-insensitively, and
 * ViewField pairs a name with a width.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenrerix
{
    [Serializable]
	public class ViewSettings
	{
        /// <summary>
        /// Not written by XmlSerializer; it only caps how many numbered names
        /// GenerateUniqueViewName tries.
        /// </summary>
        [XmlIgnore]
        public int MaximumViewCount = 30;
        /// <summary>
        /// XmlSerializer skips private fields, so after loading this stays false until
        /// StartupViewName is assigned again.
        /// </summary>
        private bool m_ThereIsAStartupView = false;

        public List<Fenrerix.View> ViewList;
        public int Top;
        public int Left;
        public int Height;
        public int Width;
        

        public ViewSettings ()
        {
            this.ViewList = new List<Fenrerix.View>();
        }

        public string StartupViewName
        {
            get
            {
                // Index 0 is the startup view only while the flag is set; the flag is what tells a
                // chosen first view from an ordinary one.
                if (this.m_ThereIsAStartupView)
                    return this.ViewList[0].Name;
                else
                    return "";
            }
            set
            {
                // The flag is cleared before searching, so assigning a name that no view has
                // leaves no startup view and keeps the list order as it was. With [A, B, C],
                // assigning "C" gives [C, A, B] and sets the flag.
                this.m_ThereIsAStartupView = false;
                for (int i = 0; i < this.ViewList.Count; i++)
                {
                    if (this.ViewList[i].Name == value)
                    {
                        Fenrerix.View tempView = this.ViewList[i];
                        this.ViewList.RemoveAt(i);
                        this.ViewList.Insert(0, tempView);
                        this.m_ThereIsAStartupView = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// An empty StartupViewName means none is chosen; a chosen view whose fields fail
        /// IsValidForProject also yields DefaultView.
        /// </summary>
        public View StartupView (ProblemReportConfiguration problemReportConfiguration)
        {
            if (this.StartupViewName == "")
                return this.DefaultView;
            else if (this.ViewList[0].IsValidForProject(problemReportConfiguration))
                return this.ViewList[0];
            else
                return this.DefaultView;
        }

        /// <summary>
        /// Exact, case-sensitive match on the first view with that name; returns null when none
        /// matches.
        /// </summary>
        public Fenrerix.View GetView(string viewName)
        {
            foreach (Fenrerix.View view in this.ViewList)
            {
                if (view.Name == viewName)
                    return view;
            }
            return null;
        }

        private View m_DefaultView = null;
        public View DefaultView
        {
            get
            {
                // Built on first read, so assigning null makes the next read build a fresh
                // default.
                if (this.m_DefaultView == null)
                    this.m_DefaultView = ViewSettings.MakeDefaultView();
                return this.m_DefaultView;
            }
            set
            {
                this.m_DefaultView = value;
            }
        }

        /// <summary>
        /// Case-insensitive, unlike GetView, so "View1" and "view1" count as the same name here.
        /// </summary>
        public bool ViewNameAlreadyInUse(string viewName)
        {
            foreach (Fenrerix.View v in this.ViewList)
            {
                if (viewName.ToLower() == v.Name.ToLower())
                    return true;
            }
            return false;
        }

        public string GenerateUniqueViewName()
        {
            // Tries the prefix with 1, 2, … up to MaximumViewCount and returns the first unused
            // name; with the default of 30, all of them taken returns "".
            for (int num = 1; num <= this.MaximumViewCount; num++)
            {
                string name = Program.Text.UntitledView + num.ToString();
                if (!ViewNameAlreadyInUse(name))
                    return name;
            }
            return "";
        }

        /// <summary>
        /// Sorted by Number ascending, with five fields in display order and their widths.
        /// </summary>
        public static Fenrerix.View MakeDefaultView()
        {
            Fenrerix.View defaultView = new Fenrerix.View();
            defaultView.SortField = "Number";
            defaultView.SortDirection = SortDirection.Ascending;
            Fenrerix.ViewField viewField = null;

            viewField = new Fenrerix.ViewField("Number", 53);
            defaultView.ViewFields.Add(viewField);

            viewField = new Fenrerix.ViewField("Status", 74);
            defaultView.ViewFields.Add(viewField);

            viewField = new Fenrerix.ViewField("Priority", 51);
            defaultView.ViewFields.Add(viewField);

            viewField = new Fenrerix.ViewField("Title", 389);
            defaultView.ViewFields.Add(viewField);

            viewField = new Fenrerix.ViewField("Assigned To", 95);
            defaultView.ViewFields.Add(viewField);
            return defaultView;
        }
    }

    [Serializable]
	public class View
	{
        private string m_Name;
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        private string m_SortField = "Number";
        public string SortField
        {
            get { return this.m_SortField; }
            set { this.m_SortField = value; }
        }

        private SortDirection m_SortDirection;
        public SortDirection SortDirection
        {
            get { return this.m_SortDirection; }
            set { this.m_SortDirection = value; }
        }

        private List<Fenrerix.ViewField> m_Viewfields = new List<Fenrerix.ViewField>();
        public List<Fenrerix.ViewField> ViewFields
        {
            get { return this.m_Viewfields; }
            set { this.m_Viewfields = value; }
        }

        private List<string> m_GroupByList = new List<string>();
        public List<string> GroupByList
        {
            get { return this.m_GroupByList; }
            set { this.m_GroupByList = value; }
        }

        /// <summary>
        /// Case-insensitive, like GetViewField.
        /// </summary>
        public bool FieldIsInView(string fieldName)
        {
            foreach (Fenrerix.ViewField v in this.m_Viewfields)
            {                
                if (v.Name.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        public Fenrerix.ViewField GetViewField(string fieldName)
        {
            foreach (Fenrerix.ViewField v in this.m_Viewfields)
            {
                if (v.Name.ToLower() == fieldName.ToLower())
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// The two lists are assigned by reference, so afterwards both views share the same
        /// ViewFields and GroupByList objects, and edits through one show in the other.
        /// </summary>
        public void CopyView(View view)
        {
            this.Name = view.Name;
            this.SortField = view.SortField;
            this.SortDirection = view.SortDirection;
            this.ViewFields = view.ViewFields;
            this.GroupByList = view.GroupByList;
        }

        public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration)
        {
            return this.FirstInvalidField(problemReportConfiguration) == "";
        }

        /// <summary>
        /// A field is known when the configuration label and the standard label joined together are
        /// non-empty, so either source is enough. View fields are checked before the sort field,
        /// and the first unknown name is returned. "StatusID" is never reported. "" means every
        /// name resolved.
        /// </summary>
        public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
        {
            string label;
            foreach (Fenrerix.ViewField f in this.ViewFields)
            {
                label = problemReportConfiguration.GetFieldLabel(f.Name) + StandardFields.GetFieldLabel(f.Name);
                if (label == "")
                {
                    if (f.Name != "StatusID")
                        return f.Name;
                }
            }
            string sortFieldLabel = problemReportConfiguration.GetFieldLabel(this.SortField) + StandardFields.GetFieldLabel(this.SortField);
            if (sortFieldLabel == "")
            {
                if (this.SortField != "StatusID")
                    return this.SortField;
            }
            return "";
        }
	}

    [Serializable]
    public class ViewField
	{
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances when loading.
        /// </summary>
        public ViewField ()        
        {}

        public ViewField(string name, int width)
        {
            m_Name = name;
            m_Width = width;
        }

	    private string m_Name;
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        private int m_Width;
        public int Width
        {
            get { return this.m_Width; }
            set { this.m_Width = value; }
        }
	}
}
