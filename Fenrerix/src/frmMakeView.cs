/*
 * Edits a problem-list view: which fields it shows and in what order, its name, its sort field and
 * its sort direction. Callers fill the form through CopyViewToForm. That method records the active
 * project's problem report configuration, loads the view's values, and splits the offered fields
 * between the in-view list and the sorted not-in-view list. Load then applies translated captions
 * and generates a name only if none was loaded. Add, delete and double-click handlers move one
 * label at a time between the two lists, and the up and down buttons reorder the in-view list. On
 * OK the controls are turned back into a new View, stored in the public View field, and the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// Summary description for frmMakeView.
    /// </summary>
    internal class frmMakeView : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblViewName;
        private System.Windows.Forms.TextBox txtViewName;
        /// <summary>
        /// Holds field labels, not field names, in the order the view will show them;
        /// CopyViewFromForm turns each one back into a name with FieldLabelToName.
        /// </summary>
        private System.Windows.Forms.ListBox lstInView;
        /// <summary>
        /// Sorted in the designer, so a label that is added back lands in alphabetical position
        /// rather than at the end, which is why the code reselects it by value instead of by index.
        /// </summary>
        private System.Windows.Forms.ListBox lstNotInView;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Label lblFieldsinList;
        private System.Windows.Forms.Label lblFieldsnotinlist;
        private System.Windows.Forms.Label lblSortField;
        /// <summary>
        /// Also sorted, and filled with every offered field label, including those already in the
        /// view; on OK its text is converted back to a field name.
        /// </summary>
        private System.Windows.Forms.ComboBox comboSortField;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// Set by CopyViewToForm and read by CopyViewFromForm and the label lookups, so
        /// CopyViewToForm has to run before OK is clicked.
        /// </summary>
        private ProblemReportConfiguration m_ProblemReportConfiguration;

        // Since we only save/create 1 grouping, I could just use the first element
        // in GroupByList.  However, using an array for GroupByList in View makes life
        // easier for the next programmer.
        private List<string> m_GroupByList;

        // Controls to indicate whether to sort in ascending or descending order
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton optAscending;
        private System.Windows.Forms.RadioButton optDescending;

        // This form doesn't create a view when it's done.  Instead,
        // calling code must call this property if OK was clicked
        public View View;

        /// <summary>
        /// Stays null unless designer components are added to it, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmMakeView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMakeView));
            this.lblViewName = new System.Windows.Forms.Label();
            this.txtViewName = new System.Windows.Forms.TextBox();
            this.lstInView = new System.Windows.Forms.ListBox();
            this.lstNotInView = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.lblFieldsinList = new System.Windows.Forms.Label();
            this.lblFieldsnotinlist = new System.Windows.Forms.Label();
            this.lblSortField = new System.Windows.Forms.Label();
            this.comboSortField = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optAscending = new System.Windows.Forms.RadioButton();
            this.optDescending = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblViewName
            // 
            resources.ApplyResources(this.lblViewName, "lblViewName");
            this.lblViewName.Name = "lblViewName";
            // 
            // txtViewName
            // 
            resources.ApplyResources(this.txtViewName, "txtViewName");
            this.txtViewName.Name = "txtViewName";
            // 
            // lstInView
            // 
            resources.ApplyResources(this.lstInView, "lstInView");
            this.lstInView.Name = "lstInView";
            this.lstInView.DoubleClick += new System.EventHandler(this.lstInView_DoubleClick);
            this.lstInView.SelectedIndexChanged += new System.EventHandler(this.lstInView_SelectedIndexChanged);
            // 
            // lstNotInView
            // 
            resources.ApplyResources(this.lstNotInView, "lstNotInView");
            this.lstNotInView.Name = "lstNotInView";
            this.lstNotInView.Sorted = true;
            this.lstNotInView.DoubleClick += new System.EventHandler(this.lstNotInView_DoubleClick);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // lblFieldsinList
            // 
            resources.ApplyResources(this.lblFieldsinList, "lblFieldsinList");
            this.lblFieldsinList.Name = "lblFieldsinList";
            // 
            // lblFieldsnotinlist
            // 
            resources.ApplyResources(this.lblFieldsnotinlist, "lblFieldsnotinlist");
            this.lblFieldsnotinlist.Name = "lblFieldsnotinlist";
            // 
            // lblSortField
            // 
            resources.ApplyResources(this.lblSortField, "lblSortField");
            this.lblSortField.Name = "lblSortField";
            // 
            // comboSortField
            // 
            resources.ApplyResources(this.comboSortField, "comboSortField");
            this.comboSortField.Name = "comboSortField";
            this.comboSortField.Sorted = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.optAscending);
            this.groupBox1.Controls.Add(this.optDescending);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // optAscending
            // 
            resources.ApplyResources(this.optAscending, "optAscending");
            this.optAscending.Checked = true;
            this.optAscending.Name = "optAscending";
            this.optAscending.TabStop = true;
            // 
            // optDescending
            // 
            resources.ApplyResources(this.optDescending, "optDescending");
            this.optDescending.Name = "optDescending";
            // 
            // frmMakeView
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboSortField);
            this.Controls.Add(this.lblSortField);
            this.Controls.Add(this.lblFieldsnotinlist);
            this.Controls.Add(this.lblFieldsinList);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.lstNotInView);
            this.Controls.Add(this.lstInView);
            this.Controls.Add(this.txtViewName);
            this.Controls.Add(this.lblViewName);
            this.Name = "frmMakeView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmMakeView_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Validates before building anything: an empty in-view list is rejected first, then a name
        /// that is blank after trimming. Either warning returns with the dialog still open, because
        /// no DialogResult has been set yet. For example, one field and a name of three spaces
        /// fails the second check.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("MakeView:buttonOK_Click");

            if (lstInView.Items.Count == 0)
            {
                UIMessageBox.Show(Program.Text.MsgAtLeast1Field, Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (txtViewName.Text.Trim() == "")
            {
                UIMessageBox.Show(Program.Text.MustEnterViewName, Program.Text.CantSaveView, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Copy what the user entered to the View property
            View = CopyViewFromForm();

            // If "Make View" is the dialog's caption, it means the dialog
            // was invoked from Customize|Create View.  In such cases,
            // calling code has no way of knowing what the name of the newly-
            // saved view is (if it is saved at all)
            if (Text == Program.Text.MakeView)
            {
                // Shown only when the caption equals the Make View text; this dialog receives the
                // typed name and the View already built, and the OK result below is set whatever
                // it returns.
                frmSaveView dialog = new frmSaveView();
                dialog.ViewName = txtViewName.Text;
                dialog.NewView = View;
                dialog.ShowDialog();
            }

            // Setting DialogResult on a modal form closes it, so callers read View only after
            // ShowDialog returns OK.
            DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Builds a fresh View from the controls and sizes its columns to the problem list window's
        /// current width. Title counts as five width units and every other field as one, and each
        /// unit is the width divided by the total using integer division. Example: width 900 with
        /// Title, Status and Priority gives 7 units, and 900/7 = 128, so Title gets 640 and the
        /// others 128 each, leaving 4 pixels unassigned. The total is never zero here because
        /// buttonOK_Click rejects an empty list first.
        /// </summary>
        private View CopyViewFromForm()
        {
            View view;
            ViewField ViewField;
            int ProblemListFormWidth;
            int TotalNumberOfUnitFields;
            int i;

            TotalNumberOfUnitFields = 0;
            view = new View();
            view.Name = txtViewName.Text;
            ProblemListFormWidth = Program.ActiveProblemListForm.Width;

            // Add the fields in the view
            for (i = 0; i < lstInView.Items.Count; i++)
            {
                ViewField = new ViewField();
                // A label that FieldLabelToName cannot match yields an empty name here.
                ViewField.Name = FieldLabelToName(lstInView.Items[i].ToString(), m_ProblemReportConfiguration);

                if (ViewField.Name == "Title")
                    TotalNumberOfUnitFields += 5;
                else
                    TotalNumberOfUnitFields += 1;

                view.ViewFields.Add(ViewField);
            }

            // Set the width of each of the view fields
            foreach (ViewField ViewField2 in view.ViewFields)
            {
                ViewField = ViewField2;
                if (ViewField.Name == "Title")
                    ViewField.Width = 5 * (ProblemListFormWidth / TotalNumberOfUnitFields);
                else
                    ViewField.Width = ProblemListFormWidth / TotalNumberOfUnitFields;
            }


            // Set sort field and direction
            view.SortField = FieldLabelToName(comboSortField.Text, m_ProblemReportConfiguration);
            // Descending is chosen whenever the ascending option is not checked.
            view.SortDirection = optAscending.Checked ? SortDirection.Ascending : SortDirection.Descending;

            // Set grouping
            view.GroupByList = m_GroupByList;

            return view;
        }

        /// <summary>
        /// Loads a view into the form and must be called before the dialog is shown. It first walks
        /// the configured fields, skipping Label-type fields. Then it walks the standard fields,
        /// skipping Details and, when hours settings are hidden, any name containing Hours. Each
        /// field goes to the not-in-view list unless the view already has it, and always goes to
        /// the sort combo. The view's own fields are then listed as labels in their saved order.
        /// </summary>
        public void CopyViewToForm(View view)
        {
            m_ProblemReportConfiguration = Program.ActiveProblemListForm.ProjectConfiguration.ProblemReportConfiguration;
            // The form has no grouping controls, so this list is only kept to be put back on the
            // View that CopyViewFromForm builds.
            m_GroupByList = view.GroupByList;

            txtViewName.Text = view.Name;
            // The sort field is stored by name, so it is shown as its label; the option pair below
            // then reflects the saved direction.
            comboSortField.Text = FieldNameToLabel(view.SortField, m_ProblemReportConfiguration);
            if (view.SortDirection == SortDirection.Ascending)
                optAscending.Checked = true;
            else
                optDescending.Checked = true;

            foreach (Field field in m_ProblemReportConfiguration.Fields)
            {
                // If the field is not defined, report assert but don't crash in release mode
                Debug.Assert(field.Label != "");

                // Fields of type 4 (Label) are never offered.
                // By default we only define labels when user assigns
                // a custom label to a prefefined label.
                if (field.Type == FieldType.Label)
                {
                    continue;
                }

                // Only fields absent from the view are offered for adding, which keeps a field
                // from appearing in both lists.
                if (!view.FieldIsInView(field.Name))
                    lstNotInView.Items.Add(field.Label);

                comboSortField.Items.Add(field.Label);
            }

            // These are the hard-coded fields
            foreach (StandardField field in StandardFields.FieldList)
            {
                // Don't show hours fields if Hours Tracking is disabled
                if (field.Name.Contains("Hours"))
                    if (!m_ProblemReportConfiguration.HoursSettings.Visible)
                        continue;

                // Don't show Details; The user can add this explicitly
                // to a view, but that's not really useful since it is
                // a memo field
                if (field.Name == "Details")
                    continue;

                if (!view.FieldIsInView(field.Name))
                    lstNotInView.Items.Add(field.Label);

                comboSortField.Items.Add(field.Label);
            }

            string FieldLabel;
            foreach (ViewField ViewField in view.ViewFields)
            {
                FieldLabel = FieldNameToLabel(ViewField.Name, m_ProblemReportConfiguration);
                lstInView.Items.Add(FieldLabel);
            }

            // Selecting index 0 raises SelectedIndexChanged, which sets the up and down buttons
            // for the first item.
            lstInView.SelectedIndex = 0;
            if (lstNotInView.Items.Count == 0)
            {
                lstNotInView.SelectedIndex = -1;
                // With nothing left to add, the Add button starts disabled.
                buttonAdd.Enabled = false;
            }
            else
            {
                lstNotInView.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs when the dialog is first shown, after CopyViewToForm, so a name is generated only
        /// when the loaded view had none.
        /// </summary>
        private void frmMakeView_Load(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("frmMakeView_Load");
            
            Fonts.SetFonts(this);
            buttonUp.Text = Program.Text.UpWAmp;
            buttonDown.Text = Program.Text.DownWAmp;
            buttonOK.Text = Program.Text.OK;
            buttonCancel.Text = Program.Text.Cancel;
            lblFieldsinList.Text = Program.Text.FieldsInListWAmp;
            lblFieldsnotinlist.Text = Program.Text.FieldsNotInListWAmp;
            lblSortField.Text = Program.Text.SortFieldWAmp;
            lblViewName.Text = Program.Text.ViewNameWAmp;
            optAscending.Text = Program.Text.AscendingWAmp;
            optDescending.Text = Program.Text.DescendingWAmp;            

            // If the name of the view was not previously set, generate a unique one
            if (txtViewName.Text == "")
                txtViewName.Text = Program.ViewSettings.GenerateUniqueViewName();
        }

        /// <summary>
        /// Both buttons and the two double-click handlers funnel into AddToViewList and
        /// DeleteFromViewList, which keep the two lists and the button states consistent.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonAdd_Click");
            AddToViewList();
        }

        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonDelete_Click");
            DeleteFromViewList();
        }


        private void lstInView_DoubleClick(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("lstInView_DoubleClick");

            // Double-clicking empty space can leave nothing selected; returning here keeps the
            // move helper from reading a null item.
            if (lstInView.SelectedItem == null)
                return;

            DeleteFromViewList();
        }

        private void lstNotInView_DoubleClick(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("lstNotInView_DoubleClick");

            if (lstNotInView.SelectedItem == null)
                return;

            AddToViewList();
        }

        /// <summary>
        /// Moves the selected not-in-view label to the end of the in-view list. It expects a
        /// selected item, which the double-click check and the disabled Add button provide. After
        /// the removal, the selection stays at the same index if that index still exists, otherwise
        /// it moves up one. For example, five items with index 4 selected leave four, so index 3 is
        /// selected.
        /// </summary>
        private void AddToViewList()
        {
            string FieldName;
            int i;

            FieldName = lstNotInView.SelectedItem.ToString();

            i = lstNotInView.SelectedIndex;

            if (i >= 0)
            {
                // Delete from the NotInView list.
                lstNotInView.Items.RemoveAt(i);
            }

            if (lstNotInView.Items.Count == 0)
            {
                buttonAdd.Enabled = false;
            }
            else if (lstNotInView.Items.Count > i)
            {
                lstNotInView.SelectedIndex = i;
            }
            else
            {
                lstNotInView.SelectedIndex = i - 1;
            }


            // Add the item regardless
            if (lstInView.Items.Count == 0)
            {
                lstInView.Items.Add(FieldName);
                lstInView.SelectedIndex = 0;
            }
            else
            {
                lstInView.Items.Add(FieldName);
                // Selecting the new item by value moves the in-view selection to the end and,
                // through SelectedIndexChanged, updates the up and down buttons.
                lstInView.SelectedItem = FieldName;
            }

            // The in-view list now holds at least one item, so Delete can be enabled.
            buttonDelete.Enabled = true;
        }

        /// <summary>
        /// Mirrors AddToViewList for the in-view list. It removes the selected label, then selects
        /// the item that took its place or the one before it, and disables Delete once no items
        /// remain. The label goes back into the sorted not-in-view list, so it is reselected by
        /// value rather than by index, and Add is enabled again.
        /// </summary>
        private void DeleteFromViewList()
        {
            string FieldName;
            int i;

            FieldName = lstInView.SelectedItem.ToString();

            i = lstInView.SelectedIndex;

            if (i >= 0)
            {
                // Delete from the InView list.
                lstInView.Items.RemoveAt(i);
            }

            if (lstInView.Items.Count == 0)
            {
                buttonDelete.Enabled = false;
            }
            else if (lstInView.Items.Count > i)
            {
                lstInView.SelectedIndex = i;
            }
            else
            {
                lstInView.SelectedIndex = i - 1;
            }

            // The Field always gets put into the table
            lstNotInView.Items.Add(FieldName);
            lstNotInView.SelectedItem = FieldName;
            buttonAdd.Enabled = true;
        }
        /// <summary>
        /// Keeps the reorder buttons valid for the current selection: both are disabled with no
        /// selection, Up is disabled on the first item and Down on the last. For example, three
        /// items with index 2 selected enable Up and disable Down, and a single item disables both.
        /// </summary>
        private void lstInView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = ((ListBox)sender).SelectedIndex;

            if (index == -1)
            {
                buttonDown.Enabled = false;
                buttonUp.Enabled = false;
            }
            else if (index == 0)
            {
                buttonUp.Enabled = false;
            }
            else if (index > 0)
            {
                buttonUp.Enabled = true;
            }

            if (index >= 0 && lstInView.Items.Count - 1 != index)
            {
                buttonDown.Enabled = true;
            }
            else
            {
                buttonDown.Enabled = false;
            }
        }

        /// <summary>
        /// Swaps the selected label with the one above by removing and reinserting it, relying on
        /// Up being disabled at index 0. For example, A, B, C with B selected becomes A, C, then B,
        /// A, C with index 0 selected.
        /// </summary>
        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            string FieldLabel = lstInView.SelectedItem.ToString();
            int SelectedIndex = lstInView.SelectedIndex;

            lstInView.Items.RemoveAt(SelectedIndex);
            lstInView.Items.Insert(SelectedIndex - 1, FieldLabel);

            lstInView.SelectedIndex = SelectedIndex - 1;
        }

        /// <summary>
        /// Works like buttonUp_Click in the other direction; Down is disabled on the last item, so
        /// the insert index stays within the list.
        /// </summary>
        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            string FieldLabel = lstInView.SelectedItem.ToString();
            int SelectedIndex = lstInView.SelectedIndex;

            lstInView.Items.RemoveAt(SelectedIndex);
            lstInView.Items.Insert(SelectedIndex + 1, FieldLabel);

            lstInView.SelectedIndex = SelectedIndex + 1;
        }

        /// <summary>
        /// Maps a display label to a field name by comparing the lowercase forms of both. Standard
        /// fields are searched first, so a configured field whose label matches a standard label
        /// resolves to the standard name. An empty string means no match.
        /// </summary>
        public static string FieldLabelToName(string FieldLabel, ProblemReportConfiguration problemReportConfiguration)
        {
            // First do standard fields
            foreach (StandardField field in StandardFields.FieldList)
            {
                // Shouldn't need a culture invariant compare b/c field name is still in
                // English, so still can do ordinal binary comparison
                if (field.Label.ToLower() == FieldLabel.ToLower())
                    return field.Name;
            }

            // Now custom, user entered fields
            foreach (Field field in problemReportConfiguration.Fields)
            {
                if (field.Label.ToLower() == FieldLabel.ToLower())
                    return field.Name;
            }

            return "";
        }

        /// <summary>
        /// Maps a field name to its display label: the configuration's label wins, then the
        /// standard field's label. StatusID is always shown with the Status label. If both lookups
        /// give an empty string, debug builds assert and the name itself is returned as the label.
        /// </summary>
        public static string FieldNameToLabel(string fieldName, ProblemReportConfiguration problemReportConfiguration)
        {
            // First do custom, user entered fields
            string fieldLabel = problemReportConfiguration.GetFieldLabel(fieldName);

            // If new field, then get label for standard field
            if (fieldLabel == "")
                fieldLabel = StandardFields.GetFieldLabel(fieldName);
            
            // Hard-coding StatusID negates the option the user had to use StatusID instead of Status
            // if they really wanted but this was a much easier solution
            if (fieldName == "StatusID")
                fieldLabel = StandardFields.GetFieldLabel("Status");

            if (fieldLabel == "")
            {
                Debug.Assert(false);
                fieldLabel = fieldName;
            }

            return fieldLabel;
        }
    }
}
