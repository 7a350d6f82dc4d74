/*
 * Stores saved display views and the built-in field list. ViewSettings keeps named View objects,
 * each with a sort field and direction, columns with widths and a group-by list; GetView is how a
 * query's view name becomes a sort order elsewhere. The startup view is kept at index 0 of
 * ViewList, with a flag recording that index 0 really is one, and a default view is built on first
 * access unless one was set. StandardFields is the fallback label and type table for field names a
 * project does not define; its static constructor reads Program.Text, so it must not run before
 * those strings are created.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix
{
    [global::System.Serializable]
    public class ViewSettings
    {
        public List<View> ViewList;
        public int Top;
        public int Left;
        public int Height;
        public int Width;
        /// <summary>
        /// Not serialized, so it stays 30; it caps the numbers tried by GenerateUniqueViewName.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MaximumViewCount = 30;

        /// <summary>
        /// True only while ViewList[0] is the startup view; the name getter relies on this.
        /// </summary>
        private bool m_ThereIsAStartupView = false;
        /// <summary>
        /// Built lazily by DefaultView and then reused.
        /// </summary>
        private View m_DefaultView = null;

        public ViewSettings()
        {
            this.ViewList = new List<View>();
        }

        public string StartupViewName
        {
            get
            {
                // No name is stored: the startup view is whichever view sits at index 0 while the
                // flag is set.
                if (this.m_ThereIsAStartupView == false)
                    return "";
                else
                    return this.ViewList[0].Name;
            }
            set
            {
                // The flag is cleared first, so an empty or unknown name leaves no startup view;
                // on a match the view moves to the front and the loop returns at once after
                // changing the list.
                this.m_ThereIsAStartupView = false;
                for (int i = 0; i < this.ViewList.Count; i++)
                {
                    if (this.ViewList[i].Name == value)
                    {
                        View view = this.ViewList[i];
                        this.ViewList.RemoveAt(i);
                        this.ViewList.Insert(0, view);
                        this.m_ThereIsAStartupView = true;
                        return;
                    }
                }
            }
        }

        public View StartupView(ProblemReportConfiguration problemReportConfiguration)
        {
            if (this.StartupViewName == "")
                return this.DefaultView;

            // The startup view is used only if all its columns and its sort field exist in this
            // project; otherwise DefaultView is returned.
            if (this.ViewList[0].IsValidForProject(problemReportConfiguration))
                return this.ViewList[0];
            return this.DefaultView;
        }

        public View GetView(string viewName)
        {
            // Exact, case-sensitive match; returns null when nothing matches, which callers must
            // handle.
            foreach (View view in this.ViewList)
            {
                if (view.Name == viewName)
                    return view;
            }
            return null;
        }

        public View DefaultView
        {
            get
            {
                // Created on first access and cached, so repeated reads return the same instance
                // until the setter replaces it.
                if (this.m_DefaultView == null)
                    this.m_DefaultView = ViewSettings.MakeDefaultView();
                return this.m_DefaultView;
            }
            set
            {
                // This is here just to satisfy the xml serializer.
                this.m_DefaultView = value;
            }
        }

        public bool ViewNameAlreadyInUse(string viewName)
        {
            foreach (View view in this.ViewList)
            {
                // Case-insensitive comparison.
                if (viewName.ToLower() == view.Name.ToLower())
                    return true;
            }
            return false;
        }

        public string GenerateUniqueViewName()
        {
            // Tries <UntitledView>1 to <UntitledView>30 and returns the first unused name; an
            // empty string means all are taken.
            for (int i = 1; i <= this.MaximumViewCount; i++)
            {
                string viewName = Program.Text.UntitledView + i.ToString();
                if (false == this.ViewNameAlreadyInUse(viewName))
                    return viewName;
            }
            return "";
        }

        public static View MakeDefaultView()
        {
            // Each call returns a fresh view, so changing one leaves the others alone; DefaultView
            // caches one of them.
            View defaultView = new View();
            defaultView.SortField = "Number";
            defaultView.SortDirection = SortDirection.Ascending;
            ViewField viewField = new ViewField("Number", 53);
            defaultView.ViewFields.Add(viewField);
            viewField = new ViewField("Status", 74);
            defaultView.ViewFields.Add(viewField);
            viewField = new ViewField("Priority", 51);
            defaultView.ViewFields.Add(viewField);
            viewField = new ViewField("Title", 389);
            defaultView.ViewFields.Add(viewField);
            viewField = new ViewField("Assigned To", 95);
            defaultView.ViewFields.Add(viewField);
            return defaultView;

        }
    }

    [global::System.Serializable]
    public class View
    {
        private string m_Name;
        private string m_SortField = "Number"; // If the sort is written when the Number field is missing, a crash will be avoided
        /// <summary>
        /// Defaults to Ascending, the enum's first value.
        /// </summary>
        private SortDirection m_SortDirection;        
        private List<ViewField> m_Viewfields = new List<ViewField>();
        /// <summary>
        /// Initialised so a new view starts with empty, non-null lists.
        /// </summary>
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
                return this.m_GroupByList;
            }
            set
            {
                this.m_GroupByList = value;
            }
        }

        public bool FieldIsInView(string fieldName)
        {
            foreach(ViewField viewField in this.m_Viewfields)
            {
                // Column names compare case-insensitively, so number matches Number.
                if (viewField.Name.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public ViewField GetViewField(string fieldName)
        {
            foreach (ViewField viewField in this.m_Viewfields)
            {
                if (viewField.Name.ToLower() == fieldName.ToLower())
                {
                    return viewField;
                }
            }

            // Returns null when the view has no such column.
            return null;
        }

        public void CopyView(View view)
        {
            // Name and sort settings are copied as values.
            this.Name = view.Name;
            this.SortField = view.SortField;
            this.SortDirection = view.SortDirection;
            // The lists and fields are copied, so after the copy each view has its own field and
            // group lists, and changing one leaves the other as it was.
            this.ViewFields = view.ViewFields.ConvertAll(viewField => new ViewField(viewField.Name, viewField.Width));
            this.GroupByList = new List<string>(view.GroupByList);
        }

        public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration)
        // If the sort field is missing, it's invalid.
        // If any view field is missing, it's invalid.
        {
            return (this.FirstInvalidField(problemReportConfiguration) == "");
        }

        public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
        {
            string fieldLabel;
            foreach(ViewField viewField in this.ViewFields)
            {
                // A column is missing when neither the project nor the standard fields give it a
                // label; StatusID is exempt and may appear without one.
                fieldLabel = problemReportConfiguration.GetFieldLabel(viewField.Name) + StandardFields.GetFieldLabel(viewField.Name);
                if (fieldLabel == "")
                {
                    if (viewField.Name != "StatusID")
                        return viewField.Name;
                }
            }

            // After the columns, the sort field gets the same test, e.g. a view sorting on a field
            // the project no longer defines reports that field's name.
            fieldLabel = problemReportConfiguration.GetFieldLabel(this.SortField) + StandardFields.GetFieldLabel(this.SortField);
            if (fieldLabel == "")
            {
                if (this.SortField != "StatusID")
                    return this.SortField;
            }
            return "";

        }

    }

    [global::System.Serializable]
    public class ViewField
    {
        private string m_Name;
        private int m_Width;

        /// <summary>
        /// Parameterless constructor required by the XML serializer.
        /// </summary>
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

    /// <summary>
    /// Descending adds DESC to the ORDER BY that Program builds; Ascending adds nothing.
    /// </summary>
    public enum SortDirection
    {
        Ascending,
        Descending
    }

    public static class StandardFields
    {
        /// <summary>
        /// Built once by the static constructor; the lookups below scan it in order.
        /// </summary>
        public static List<StandardField> FieldList;

        /// <summary>
        /// Labels come from Program.Text, so this runs on first use and needs the strings created
        /// already.
        /// </summary>
        static StandardFields()
        {
            FieldList = new List<StandardField>();
            FieldList.Add(new StandardField("Title", Program.Text.Title, FieldType.Character));
            FieldList.Add(new StandardField("Priority", Program.Text.Priority, FieldType.Float));
            // Person fields use the CurrentUser type, which lets rules on them use the
            // [$CurrentUser] placeholder.
            FieldList.Add(new StandardField("Assigned To", Program.Text.AssignedTo, FieldType.CurrentUser));
            FieldList.Add(new StandardField("Number", Program.Text.Number, FieldType.Integer));
            FieldList.Add(new StandardField("Status", Program.Text.Status, FieldType.Character));
            FieldList.Add(new StandardField("Details", Program.Text.DescFLabel, FieldType.Memo));
            FieldList.Add(new StandardField("ModDate", Program.Text.ModDateFLabel, FieldType.Date));
            FieldList.Add(new StandardField("OrigDate", Program.Text.OrigDateFLabel, FieldType.Date));
            FieldList.Add(new StandardField("Investigator", Program.Text.Investigator, FieldType.CurrentUser));
            FieldList.Add(new StandardField("Originator", Program.Text.Originator, FieldType.CurrentUser));
            FieldList.Add(new StandardField("Resolver", Program.Text.Resolver, FieldType.CurrentUser));
            FieldList.Add(new StandardField("Verifier", Program.Text.Verifier, FieldType.CurrentUser));
            FieldList.Add(new StandardField("ActInvHours", Program.Text.ActualInvestigationHours, FieldType.Integer));
            FieldList.Add(new StandardField("ActResHours", Program.Text.ActualResolutionHours, FieldType.Integer));
            FieldList.Add(new StandardField("ActVerHours", Program.Text.ActualVerificationHours, FieldType.Integer));
            FieldList.Add(new StandardField("EstInvHours", Program.Text.EstimatedInvestigationHours, FieldType.Integer));
            FieldList.Add(new StandardField("EstResHours", Program.Text.EstimatedResolutionHours, FieldType.Integer));
            FieldList.Add(new StandardField("EstVerHours", Program.Text.EstimatedVerificationHours, FieldType.Integer));
        }

        public static string GetFieldLabel(string fieldName)
        {
            foreach (StandardField standardField in StandardFields.FieldList)
            {
                // Case-insensitive name match; an empty string means the field is not standard,
                // which the validity checks treat as missing when the project has no label either.
                if (fieldName.ToLower() == standardField.Name.ToLower())
                    return standardField.Label;
            }
            return "";
        }

        public static string GetFieldName(string fieldLabel)
        {
            foreach (StandardField standardField in StandardFields.FieldList)
            {
                // Reverse lookup by label, compared exactly and case-sensitively; returns an empty
                // string when no standard field has that label.
                if (standardField.Label == fieldLabel)
                    return standardField.Name;
            }
            return "";
        }

        public static FieldType GetFieldType(string fieldName)
        {
            foreach (StandardField standardField in StandardFields.FieldList)
            {
                if (fieldName.ToLower() == standardField.Name.ToLower())
                    return standardField.Type;
            }
            // NotDefined tells callers the name is not a standard field; InterpretFieldValue
            // throws for that type.
            return FieldType.NotDefined;

        }
    }

    public class StandardField
    {
        public string Name;
        public string Label;
        public FieldType Type;

        public StandardField(string name, string label, FieldType type)
        {
            this.Name = name;
            this.Label = label;
            this.Type = type;
        }
    }
}
