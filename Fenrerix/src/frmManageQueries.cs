/*
 * Lets the user edit, reorder, delete and choose a startup query from the saved query list,
 * working on m_QuerySettings and publishing it only on Close. Load fills the form from
 * Program.QuerySettings; every edit changes m_QuerySettings and then calls
 * CopyQuerySettingsToForm, which refills the list box, shows the startup name and recomputes
 * button states for the chosen index. buttonClose_Click writes the settings back to Program, saves
 * them and refreshes the query menus of each problem list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Fenrerix
{
    internal class frmManageQueries : System.Windows.Forms.Form
    {
        #region Private data

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label lblStarupQuery;
        private System.Windows.Forms.TextBox txtStartupQuery;
        private System.Windows.Forms.ListBox lstQueries;
        private System.Windows.Forms.Button buttonEditQuery;
        private System.Windows.Forms.Button buttonDeleteQuery;
        private System.Windows.Forms.Button buttonMoveQueryUp;
        private System.Windows.Forms.Button buttonMoveQueryDown;
        private System.Windows.Forms.Button buttonSetStartupQuery;
        private System.Windows.Forms.Button buttonClearStartupQuery;
        /// <summary>
        /// Replaced by the settings passed to CopyQuerySettingsToForm, first at Load.
        /// </summary>
        private QuerySettings m_QuerySettings = new QuerySettings();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors/destructors
        public frmManageQueries()
        {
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageQueries));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonEditQuery = new System.Windows.Forms.Button();
            this.buttonDeleteQuery = new System.Windows.Forms.Button();
            this.buttonMoveQueryUp = new System.Windows.Forms.Button();
            this.buttonMoveQueryDown = new System.Windows.Forms.Button();
            this.buttonSetStartupQuery = new System.Windows.Forms.Button();
            this.buttonClearStartupQuery = new System.Windows.Forms.Button();
            this.lblStarupQuery = new System.Windows.Forms.Label();
            this.txtStartupQuery = new System.Windows.Forms.TextBox();
            this.lstQueries = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonEditQuery
            // 
            resources.ApplyResources(this.buttonEditQuery, "buttonEditQuery");
            this.buttonEditQuery.Name = "buttonEditQuery";
            this.buttonEditQuery.Click += new System.EventHandler(this.buttonEditQuery_Click);
            // 
            // buttonDeleteQuery
            // 
            resources.ApplyResources(this.buttonDeleteQuery, "buttonDeleteQuery");
            this.buttonDeleteQuery.Name = "buttonDeleteQuery";
            this.buttonDeleteQuery.Click += new System.EventHandler(this.buttonDeleteQuery_Click);
            // 
            // buttonMoveQueryUp
            // 
            resources.ApplyResources(this.buttonMoveQueryUp, "buttonMoveQueryUp");
            this.buttonMoveQueryUp.Name = "buttonMoveQueryUp";
            this.buttonMoveQueryUp.Click += new System.EventHandler(this.buttonMoveQueryUp_Click);
            // 
            // buttonMoveQueryDown
            // 
            resources.ApplyResources(this.buttonMoveQueryDown, "buttonMoveQueryDown");
            this.buttonMoveQueryDown.Name = "buttonMoveQueryDown";
            this.buttonMoveQueryDown.Click += new System.EventHandler(this.buttonMoveQueryDown_Click);
            // 
            // buttonSetStartupQuery
            // 
            resources.ApplyResources(this.buttonSetStartupQuery, "buttonSetStartupQuery");
            this.buttonSetStartupQuery.Name = "buttonSetStartupQuery";
            this.buttonSetStartupQuery.Click += new System.EventHandler(this.buttonSetStartupQuery_Click);
            // 
            // buttonClearStartupQuery
            // 
            resources.ApplyResources(this.buttonClearStartupQuery, "buttonClearStartupQuery");
            this.buttonClearStartupQuery.Name = "buttonClearStartupQuery";
            this.buttonClearStartupQuery.Click += new System.EventHandler(this.buttonClearStartupQuery_Click);
            // 
            // lblStarupQuery
            // 
            resources.ApplyResources(this.lblStarupQuery, "lblStarupQuery");
            this.lblStarupQuery.Name = "lblStarupQuery";
            // 
            // txtStartupQuery
            // 
            resources.ApplyResources(this.txtStartupQuery, "txtStartupQuery");
            this.txtStartupQuery.Name = "txtStartupQuery";
            // 
            // lstQueries
            // 
            resources.ApplyResources(this.lstQueries, "lstQueries");
            this.lstQueries.Name = "lstQueries";
            this.lstQueries.DoubleClick += new System.EventHandler(this.lstQueries_DoubleClick);
            this.lstQueries.SelectedIndexChanged += new System.EventHandler(this.lstQueries_SelectedIndexChanged);
            this.lstQueries.Click += new System.EventHandler(this.lstQueries_Click);
            // 
            // frmManageQueries
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lstQueries);
            this.Controls.Add(this.txtStartupQuery);
            this.Controls.Add(this.lblStarupQuery);
            this.Controls.Add(this.buttonClearStartupQuery);
            this.Controls.Add(this.buttonSetStartupQuery);
            this.Controls.Add(this.buttonMoveQueryDown);
            this.Controls.Add(this.buttonMoveQueryUp);
            this.Controls.Add(this.buttonDeleteQuery);
            this.Controls.Add(this.buttonEditQuery);
            this.Controls.Add(this.buttonClose);
            this.Name = "frmManageQueries";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmManageQueries_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Events
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonClose_Click");
            // Program must hold the edited settings before they are saved and before the menus are
            // rebuilt from them.
            Program.QuerySettings = m_QuerySettings;
            Program.SaveQuerySettings();
            Program.UpdateQueryMenusOnEachProblemList();
            Close();
        }
        private void frmManageQueries_Load(object sender, System.EventArgs e)
        {
            Fonts.SetFonts(this);
            Text = Program.Text.ManageQueries;
            buttonClose.Text = Program.Text.CloseButtonWAmp;
            buttonDeleteQuery.Text = Program.Text.DeleteQueryWAmp;
            buttonEditQuery.Text = Program.Text.EditQueryWAmp;
            buttonMoveQueryDown.Text = Program.Text.MoveQueryDownWAmp;
            buttonMoveQueryUp.Text = Program.Text.MoveQueryUpWAmp;
            buttonSetStartupQuery.Text = Program.Text.SetStartupQueryWAmp;
            buttonClearStartupQuery.Text = Program.Text.ClearStartupQueryQAmp;
            lblStarupQuery.Text = Program.Text.StartupQuery;
            CopyQuerySettingsToForm(Program.QuerySettings, 0);
        }
        /// <summary>
        /// Rebuilds list items from Program.QuerySettings.QueryList, then stores querySettings as
        /// the working copy. selectedIndex must be valid when the list is non-empty, since it is
        /// assigned straight to SelectedIndex.
        /// </summary>
        private void CopyQuerySettingsToForm(QuerySettings querySettings, int selectedIndex)
        {
            lstQueries.Items.Clear();
            foreach (Query query in Program.QuerySettings.QueryList)
            {
                lstQueries.Items.Add(query.Name);
            }
            txtStartupQuery.Text = querySettings.StartupQueryName;
            // An empty startup name is shown as the localised none text.
            if (txtStartupQuery.Text == "") txtStartupQuery.Text = Program.Text.None;
            if (Program.QuerySettings.QueryList.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which sets the move buttons;
                // the two lines after this block set them again from selectedIndex.
                lstQueries.SelectedIndex = selectedIndex;
                buttonDeleteQuery.Enabled = true;
                buttonEditQuery.Enabled = true;
                buttonSetStartupQuery.Enabled = true;
            }
            else
            {
                buttonDeleteQuery.Enabled = false;
                buttonEditQuery.Enabled = false;
                buttonSetStartupQuery.Enabled = false;

            }
            // E.g. three queries and index 2: up is enabled because 2 > 0, down is disabled
            // because 2 is not below 2. With no queries and index 0 both stay disabled.
            if (selectedIndex > 0) buttonMoveQueryUp.Enabled = true; else buttonMoveQueryUp.Enabled = false;
            if (selectedIndex < querySettings.QueryList.Count - 1) buttonMoveQueryDown.Enabled = true; else buttonMoveQueryDown.Enabled = false;
            m_QuerySettings = querySettings;
        }
        private void buttonEditQuery_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonEditQuery_Click");
            EditQuery();
        }

        private void lstQueries_DoubleClick(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("lstQueries_DoubleClick");
            EditQuery();
        }
        private void EditQuery()
        {
            // Nothing is selected, so there is nothing to edit.
            if (lstQueries.SelectedIndex < 0) return;
            frmMakeQuery makeQuery = null;
            // The old name is kept so the edited startup query, renamed or not, keeps its startup mark.
            string name = m_QuerySettings.QueryList[lstQueries.SelectedIndex].Name;
            try
            {
                makeQuery = new frmMakeQuery();
                makeQuery.CopyQueryToForm(m_QuerySettings.QueryList[lstQueries.SelectedIndex]);
                DialogResult result = makeQuery.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Removing then inserting at the same index replaces the query in place; the
                    // list box is not yet refilled, so SelectedIndex still names the edited
                    // position.
                    m_QuerySettings.QueryList.RemoveAt(lstQueries.SelectedIndex);
                    m_QuerySettings.QueryList.Insert(lstQueries.SelectedIndex, makeQuery.Query);
                    if (name == m_QuerySettings.StartupQueryName)
                    {
                        m_QuerySettings.StartupQueryName = makeQuery.Query.Name;
                    }
                    CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex);
                }
            }
            finally
            {
                // The dialog is disposed whether it returned OK, was cancelled or threw.
                if (makeQuery != null) makeQuery.Dispose();
            }
        }
        private void buttonDeleteQuery_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex still reads the deleted position here because the list box is only
            // refilled by the call below.
            m_QuerySettings.QueryList.RemoveAt(lstQueries.SelectedIndex);
            // Deleting the entry at index 0 clears the startup name, whatever query it named.
            if (lstQueries.SelectedIndex == 0) m_QuerySettings.StartupQueryName = "";
            // Keeps the same position if a query moved into it, else selects the new last one:
            // deleting index 2 of three leaves two, 2 is not below 2, so index 1 is chosen.
            // Deleting the only query passes -1, which is never assigned because the list is then
            // empty.
            if (m_QuerySettings.QueryList.Count > lstQueries.SelectedIndex) CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex);
            else CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex - 1);
        }
        private void buttonMoveQueryUp_Click(object sender, System.EventArgs e)
        {
            // Moving the entry at index 1 into first place clears the startup name, as does moving
            // the first entry down.
            if (lstQueries.SelectedIndex == 1) m_QuerySettings.StartupQueryName = "";
            Query query = m_QuerySettings.QueryList[lstQueries.SelectedIndex];
            m_QuerySettings.QueryList.RemoveAt(lstQueries.SelectedIndex);
            // E.g. index 2 is removed and reinserted at 1, swapping it with its former neighbour;
            // the button is enabled only for indexes above 0.
            m_QuerySettings.QueryList.Insert(lstQueries.SelectedIndex - 1, query);
            CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex - 1);
            lstQueries.Focus();
        }
        private void buttonMoveQueryDown_Click(object sender, System.EventArgs e)
        {
            if (lstQueries.SelectedIndex == 0) m_QuerySettings.StartupQueryName = "";
            Query query = m_QuerySettings.QueryList[lstQueries.SelectedIndex];
            m_QuerySettings.QueryList.RemoveAt(lstQueries.SelectedIndex);
            // Inserting at SelectedIndex + 1 after the removal places the query one below its old
            // spot; the button is enabled only when the entry is not last.
            m_QuerySettings.QueryList.Insert(lstQueries.SelectedIndex + 1, query);
            CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex + 1);
            lstQueries.Focus();
        }
        private void buttonSetStartupQuery_Click(object sender, System.EventArgs e)
        {
            // Takes the name as displayed in the list, which is the query's Name, then reselects
            // the first entry.
            m_QuerySettings.StartupQueryName = lstQueries.SelectedItem.ToString();
            CopyQuerySettingsToForm(m_QuerySettings, 0);
        }
        private void buttonClearStartupQuery_Click(object sender, System.EventArgs e)
        {
            m_QuerySettings.StartupQueryName = "";
            CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex);
        }
        #endregion
        private void lstQueries_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // -1 means no selection and disables both move buttons; down is enabled only for a
            // selected entry that is not the last.
            int selectedIndex = ((ListBox)sender).SelectedIndex;
            if (selectedIndex == -1)
            {
                buttonMoveQueryDown.Enabled = false;
                buttonMoveQueryUp.Enabled = false;
            }
            else if (selectedIndex == 0)
            {
                buttonMoveQueryUp.Enabled = false;
            }
            else if (selectedIndex > 0)
            {
                buttonMoveQueryUp.Enabled = true;
            }
            if (selectedIndex >= 0 && lstQueries.Items.Count - 1 != selectedIndex)
            {
                buttonMoveQueryDown.Enabled = true;
            }
            else
            {
                buttonMoveQueryDown.Enabled = false;
            }
        }

        private void lstQueries_Click(object sender, System.EventArgs e)
        {
            // Refills the form for the clicked entry, which also refreshes every button state.
            CopyQuerySettingsToForm(m_QuerySettings, lstQueries.SelectedIndex);
        }
    }
}
