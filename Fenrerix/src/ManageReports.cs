/*
 * Provides a dialog for managing the reports in ReportConfiguration.ReportList, plus sorting and
 * display helpers for grid cells. The list box is rebuilt from ReportList in order, so a list
 * index and a ReportList index always refer to the same report. Deleting and moving change
 * ReportList in place. Adding goes through a copy that only replaces the configuration when the
 * add dialog returns OK. StatusComparer and SectionNumberComparer order grid cells with empty
 * values first, and SectionedNumberDataFilter turns stored sectioned-number strings into their
 * display form.
 */
#region using

using System;
using System.Windows.Forms;

#endregion // using

namespace Fenrerix
{
    #region internal class frmManageReports : Form
    /// <summary>
    /// Summary description for frmManageReports.
    /// </summary>
    internal class frmManageReports : System.Windows.Forms.Form
    {
        #region Windows Designer
        private System.Windows.Forms.ListBox lstReports;
        private System.Windows.Forms.Label labelListReports;
        private System.Windows.Forms.Button buttonAddReport;
        private System.Windows.Forms.Button buttonDeleteReport;
        private System.Windows.Forms.Button buttonMoveReportUp;
        private System.Windows.Forms.Button buttonMoveReportDown;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Must be set before the form loads, because the Load handler reads its ReportList at
        /// once. A successful add assigns a different object here, so a reference taken before that
        /// point will not see the added report.
        /// </summary>
        public ReportConfiguration ReportConfiguration;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion // Windows Designer

        #region Constructor

        public frmManageReports()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion // Constructor

        #region Disposal

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageReports));
            this.lstReports = new System.Windows.Forms.ListBox();
            this.labelListReports = new System.Windows.Forms.Label();
            this.buttonAddReport = new System.Windows.Forms.Button();
            this.buttonDeleteReport = new System.Windows.Forms.Button();
            this.buttonMoveReportUp = new System.Windows.Forms.Button();
            this.buttonMoveReportDown = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstReports
            // 
            resources.ApplyResources(this.lstReports, "lstReports");
            this.lstReports.Name = "lstReports";
            this.lstReports.SelectedIndexChanged += new System.EventHandler(this.lstReports_SelectedIndexChanged);
            // 
            // labelListReports
            // 
            resources.ApplyResources(this.labelListReports, "labelListReports");
            this.labelListReports.Name = "labelListReports";
            // 
            // buttonAddReport
            // 
            resources.ApplyResources(this.buttonAddReport, "buttonAddReport");
            this.buttonAddReport.Name = "buttonAddReport";
            this.buttonAddReport.Click += new System.EventHandler(this.buttonAddReport_Click);
            // 
            // buttonDeleteReport
            // 
            resources.ApplyResources(this.buttonDeleteReport, "buttonDeleteReport");
            this.buttonDeleteReport.Name = "buttonDeleteReport";
            this.buttonDeleteReport.Click += new System.EventHandler(this.buttonDeleteReport_Click);
            // 
            // buttonMoveReportUp
            // 
            resources.ApplyResources(this.buttonMoveReportUp, "buttonMoveReportUp");
            this.buttonMoveReportUp.Name = "buttonMoveReportUp";
            this.buttonMoveReportUp.Click += new System.EventHandler(this.buttonMoveReportUp_Click);
            // 
            // buttonMoveReportDown
            // 
            resources.ApplyResources(this.buttonMoveReportDown, "buttonMoveReportDown");
            this.buttonMoveReportDown.Name = "buttonMoveReportDown";
            this.buttonMoveReportDown.Click += new System.EventHandler(this.buttonMoveReportDown_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // frmManageReports
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonMoveReportDown);
            this.Controls.Add(this.buttonMoveReportUp);
            this.Controls.Add(this.buttonDeleteReport);
            this.Controls.Add(this.buttonAddReport);
            this.Controls.Add(this.labelListReports);
            this.Controls.Add(this.lstReports);
            this.Name = "frmManageReports";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmManageReports_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private Methods

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonClose_Click");
            // There is no cancel path: deletions and moves have already been written into
            // ReportList, so OK is returned whatever was done.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonAddReport_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonAddReport_Click");
            frmAddReport addReport = null;
            try
            {
                addReport = new frmAddReport();
                
                //make this copy in case we have any errors in add report. then we will only change our config
                // when the user selects ok.
                addReport.ReportConfiguration = Helper<ReportConfiguration>.Clone(this.ReportConfiguration);
                              
                // Only OK brings the edited copy back; any other result discards it and leaves
                // this form's configuration untouched.
                DialogResult result = addReport.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // The copy replaces the whole configuration object, and the list is then
                    // rebuilt from it.
                    this.ReportConfiguration = addReport.ReportConfiguration;
                    LoadReportList();
                }
            }
            finally
            {
                // Runs whether ShowDialog returned normally or threw, so the modal form is always
                // released.
                if (addReport != null)
                    addReport.Dispose();
            }
        }

        private void buttonDeleteReport_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonDeleteReport_Click");
            // This works as a position in ReportList because LoadReportList fills the list box in
            // ReportList order.
            int index = lstReports.SelectedIndex;
            this.ReportConfiguration.ReportList.RemoveAt(index);
            // LoadReportList resets the selection to item 0, so the branches below move it back
            // near the deleted slot. For example, deleting index 3 of 4 leaves 3 items, 3 >= 2, so
            // index 2 is selected; deleting index 1 of 4 reselects index 1, the item that moved up
            // into that slot.
            LoadReportList();

            // With nothing left, only Add stays usable.
            if (lstReports.Items.Count == 0)
            {
                buttonDeleteReport.Enabled = false;
                buttonMoveReportUp.Enabled = false;
                buttonMoveReportDown.Enabled = false;
            }
            else if (lstReports.Items.Count == 1)
            {
                buttonMoveReportUp.Enabled = false;
                buttonMoveReportDown.Enabled = false;
                lstReports.SelectedIndex = 0;
            }
            else if (index >= lstReports.Items.Count - 1)
            {
                buttonMoveReportDown.Enabled = false;
                lstReports.SelectedIndex = lstReports.Items.Count-1;
            }
            else if (index < lstReports.Items.Count -1)
            {
                lstReports.SelectedIndex = index;
            }
        }

        private void buttonMoveReportUp_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonMoveReportUp_Click");
            int index = lstReports.SelectedIndex;
            // The top item cannot move up; removing it and inserting at -1 would throw.
            if (index != 0)
            {
                // Removing and reinserting one slot earlier swaps the item with its predecessor:
                // [A,B,C] at index 2 becomes [A,C,B].
                ReportSettings rs = this.ReportConfiguration.ReportList[index];
                this.ReportConfiguration.ReportList.RemoveAt(index);
                this.ReportConfiguration.ReportList.Insert(index-1, rs);
                LoadReportList();
                // Keeps the moved report selected so repeated clicks keep moving it. The selection
                // change also fires lstReports_SelectedIndexChanged, which recomputes the move
                // buttons.
                lstReports.SelectedIndex = index - 1;
            }
        }

        private void buttonMoveReportDown_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonMoveReportDown_Click");
            int index = lstReports.SelectedIndex;
            
            // The last item cannot move down; the insert at index + 1 would be past the end.
            if (index != lstReports.Items.Count -1)
            {
                ReportSettings rs = this.ReportConfiguration.ReportList[index];
                this.ReportConfiguration.ReportList.RemoveAt(index);
                this.ReportConfiguration.ReportList.Insert(index + 1, rs);
                LoadReportList();
                lstReports.SelectedIndex = index + 1;
                lstReports.Focus();
            }
        }

        private void frmManageReports_Load(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("frmManageReports_Load");
            // Fonts are applied first, and then the text from Program.Text replaces the resource
            // text on each control.
            Fonts.SetFonts(this);

            this.Text = Program.Text.ManageReports;
            buttonAddReport.Text = Program.Text.AddReportWAmp;
            buttonClose.Text = Program.Text.CloseButtonWAmp;
            buttonDeleteReport.Text = Program.Text.DeleteReportWAmp;
            buttonMoveReportDown.Text = Program.Text.MoveReportDownWAmp;
            buttonMoveReportUp.Text = Program.Text.MoveReportUpWAmp;
            labelListReports.Text = Program.Text.ListReportsInMenu;

            LoadReportList();
        }

        /// <summary>
        /// Rebuilds the list box from ReportList and resets the buttons for a selection of item 0.
        /// Up is therefore always disabled, Delete needs at least one item, and Down needs at least
        /// two. The event fired by selecting item 0 runs before the button lines below, so these
        /// lines set the final state.
        /// </summary>
        private void LoadReportList()
        {
            lstReports.Items.Clear();
            foreach (ReportSettings rs in this.ReportConfiguration.ReportList)
            {
                // Only the name is shown, so the list box holds plain strings; the report objects
                // stay in ReportList.
                lstReports.Items.Add(rs.ReportName);
            }

            buttonAddReport.Enabled = true;
            if (lstReports.Items.Count > 0)
            {
                lstReports.SelectedIndex = 0;
                buttonDeleteReport.Enabled = true;
            }
            else
            {
                buttonDeleteReport.Enabled = false;
            }

            buttonMoveReportUp.Enabled = false;
            if (lstReports.Items.Count > 1)
            {
                buttonMoveReportDown.Enabled = true;
            }
            else
            {
                buttonMoveReportDown.Enabled = false;
            }
        }
        /// <summary>
        /// Sets Up and Down from the selected position. For example, with 3 items, index 2 enables
        /// Up and disables Down, index 0 does the reverse, and -1 disables both.
        /// </summary>
        private void lstReports_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = ((ListBox)sender).SelectedIndex;
            if (index == -1)
            {
                buttonMoveReportDown.Enabled = false;
                buttonMoveReportUp.Enabled = false;
            }
            else if (index == 0)
            {
                buttonMoveReportUp.Enabled = false;
            }
            else if (index > 0)
            {
                buttonMoveReportUp.Enabled = true;
            }

            if (index >= 0 && lstReports.Items.Count - 1 != index)
            {
                buttonMoveReportDown.Enabled = true;
            }
            else
            {
                buttonMoveReportDown.Enabled = false;
            }
        }

        /// <summary>
        /// Select the ListBox item
        /// </summary>
        /// <param name="strItem"></param>
        private void SelectListItem(string strItem)
        {
            // Selects by the name string stored in the list, not by position.
            lstReports.SelectedItem = strItem;
        }

        /// <summary>
        /// Changes only the displayed text; ReportList is not touched. Nothing happens when oldName
        /// is not in the list.
        /// </summary>
        private void RenameListItem(string newName, string oldName)
        {
            int index = FindListItem(oldName);

            if (index != -1)
            {
                // Removing and inserting at the same index replaces the text without moving the
                // entry.
                lstReports.Items.RemoveAt(index);
                lstReports.Items.Insert(index, newName);
            }
        }

        /// <summary>
        /// Find the position in the listBox of the itemName
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns>position of the item in the list</returns>
        private int FindListItem(string itemName)
        {
            // Linear scan over each item's ToString text that returns the first match, so when
            // names are duplicated the earliest one wins.
            for (int i = 0; i < lstReports.Items.Count; i++)
                if (itemName == lstReports.Items[i].ToString())
                    return i;

            return -1;
        }

        #endregion // Private Methods
    }
    #endregion // internal class frmManageReports : Form

    #region internal class StatusComparer : IComparer
    /// <summary>
    /// Casts both arguments to UltraGridCell, so it can only be given grid cells.
    /// </summary>
    internal class StatusComparer : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell c = (Infragistics.Win.UltraWinGrid.UltraGridCell)x;
            Infragistics.Win.UltraWinGrid.UltraGridCell z = (Infragistics.Win.UltraWinGrid.UltraGridCell)y;
            
            // Empty (DBNull) values sort before any status value.
            if (c.Value == System.DBNull.Value && z.Value == System.DBNull.Value) return 0;
            if (c.Value == System.DBNull.Value) return -1;
            if (z.Value == System.DBNull.Value) return 1;

            // Non-empty values are compared as ints by subtraction, so the sign gives the order: 2
            // against 5 gives -3, putting 2 first.
            return (int)c.Value - (int)z.Value;

        }
    } // internal class StatusComparer : IComparer
    #endregion

    #region internal class SectionNumberComparer : IComparer

    /// <summary>Compares the values of two grid cells holding sectioned numbers.
    /// used when sorting the sectionNumber
    /// </summary>

    internal class SectionNumberComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Uses the same empty-first rule as StatusComparer, then compares the raw stored strings,
        /// not their display form.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            int b;
            Infragistics.Win.UltraWinGrid.UltraGridCell c = (Infragistics.Win.UltraWinGrid.UltraGridCell)x;
            Infragistics.Win.UltraWinGrid.UltraGridCell z = (Infragistics.Win.UltraWinGrid.UltraGridCell)y;
            
            if (c.Value == System.DBNull.Value && z.Value == System.DBNull.Value) return 0;
            if (c.Value == System.DBNull.Value) return -1;
            if (z.Value == System.DBNull.Value) return 1;
			
            // This is a string comparison, character by character, so "10" sorts before "9".
            b = ((string)c.Value).CompareTo((string)z.Value);

            return b;
            
        }



    } // internal class SectionNumberComparer : IComparer

    #endregion

    #region internal class SectionedNumberDataFilter : IEditorDataFilter

    /// <summary>
    /// Only the owner-to-editor direction is handled; all other directions return null with Handled
    /// left unset.
    /// </summary>
    internal class SectionedNumberDataFilter : Infragistics.Win.IEditorDataFilter
    {
        #region IEditorDataFilter Members

        object Infragistics.Win.IEditorDataFilter.Convert(Infragistics.Win.EditorDataFilterConvertArgs args)
        {
            if ( args.Direction == Infragistics.Win.ConversionDirection.OwnerToEditor )
            {
                  // Setting Handled tells the editor to use the value returned here.
                  args.Handled = true;

                if (args.Value == System.DBNull.Value)
                    return "";
                if ((string)args.Value == "")
                    return "";

                // The stored string is loaded as DatabaseValue, and DisplayValue is what the
                // editor shows.
                SectionedNumber sn = new SectionedNumber();
                sn.DatabaseValue = (string)args.Value;
                return sn.DisplayValue;

            }

            // return null to let the normal filter processing to continue

            return null;
        }

        #endregion
    } // internal class SectionedNumberDataFilter : IEditorDataFilter

    #endregion

}
