/*
 * Dialog for managing saved views. It lists view names from Program.ViewSettings and lets the user
 * edit, delete and reorder views and set or clear the startup view. On Close it stores the startup
 * name, saves the settings and refreshes the view menus of the problem lists. Each change is
 * followed by LoadViewSettingsToForm, which rebuilds the list, selects the first item, resets the
 * buttons and re-reads viewSettings from Program.ViewSettings, so handlers restore their own
 * selection afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Fenrerix;

namespace Fenrerix
{
	class frmManageViews : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstViews;		
		private ViewSettings viewSettings = new ViewSettings();
		private System.Windows.Forms.TextBox txtStartupView;
		private System.Windows.Forms.Label lblStarupView;
		private System.Windows.Forms.Button buttonClearStartupView;
		private System.Windows.Forms.Button buttonSetStartupView;
		private System.Windows.Forms.Button buttonMoveViewDown;
		private System.Windows.Forms.Button buttonMoveViewUp;
		private System.Windows.Forms.Button buttonDeleteView;
		private System.Windows.Forms.Button buttonEditView;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public frmManageViews()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageViews));
			this.lstViews = new System.Windows.Forms.ListBox();
			this.txtStartupView = new System.Windows.Forms.TextBox();
			this.lblStarupView = new System.Windows.Forms.Label();
			this.buttonClearStartupView = new System.Windows.Forms.Button();
			this.buttonSetStartupView = new System.Windows.Forms.Button();
			this.buttonMoveViewDown = new System.Windows.Forms.Button();
			this.buttonMoveViewUp = new System.Windows.Forms.Button();
			this.buttonDeleteView = new System.Windows.Forms.Button();
			this.buttonEditView = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstViews
			// 
			resources.ApplyResources(this.lstViews, "lstViews");
			this.lstViews.Name = "lstViews";
			this.lstViews.DoubleClick += new System.EventHandler(this.lstViews_DoubleClick);
			this.lstViews.SelectedIndexChanged += new System.EventHandler(this.lstViews_SelectedIndexChanged);
			// 
			// txtStartupView
			// 
			resources.ApplyResources(this.txtStartupView, "txtStartupView");
			this.txtStartupView.Name = "txtStartupView";
			// 
			// lblStarupView
			// 
			resources.ApplyResources(this.lblStarupView, "lblStarupView");
			this.lblStarupView.Name = "lblStarupView";
			// 
			// buttonClearStartupView
			// 
			resources.ApplyResources(this.buttonClearStartupView, "buttonClearStartupView");
			this.buttonClearStartupView.Name = "buttonClearStartupView";
			this.buttonClearStartupView.Click += new System.EventHandler(this.buttonClearStartupView_Click);
			// 
			// buttonSetStartupView
			// 
			resources.ApplyResources(this.buttonSetStartupView, "buttonSetStartupView");
			this.buttonSetStartupView.Name = "buttonSetStartupView";
			this.buttonSetStartupView.Click += new System.EventHandler(this.buttonSetStartupView_Click);
			// 
			// buttonMoveViewDown
			// 
			resources.ApplyResources(this.buttonMoveViewDown, "buttonMoveViewDown");
			this.buttonMoveViewDown.Name = "buttonMoveViewDown";
			this.buttonMoveViewDown.Click += new System.EventHandler(this.buttonMoveViewDown_Click);
			// 
			// buttonMoveViewUp
			// 
			resources.ApplyResources(this.buttonMoveViewUp, "buttonMoveViewUp");
			this.buttonMoveViewUp.Name = "buttonMoveViewUp";
			this.buttonMoveViewUp.Click += new System.EventHandler(this.buttonMoveViewUp_Click);
			// 
			// buttonDeleteView
			// 
			resources.ApplyResources(this.buttonDeleteView, "buttonDeleteView");
			this.buttonDeleteView.Name = "buttonDeleteView";
			this.buttonDeleteView.Click += new System.EventHandler(this.buttonDeleteView_Click);
			// 
			// buttonEditView
			// 
			resources.ApplyResources(this.buttonEditView, "buttonEditView");
			this.buttonEditView.Name = "buttonEditView";
			this.buttonEditView.Click += new System.EventHandler(this.buttonEditView_Click);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// frmManageViews
			// 
			this.AcceptButton = this.buttonClose;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.lstViews);
			this.Controls.Add(this.txtStartupView);
			this.Controls.Add(this.lblStarupView);
			this.Controls.Add(this.buttonClearStartupView);
			this.Controls.Add(this.buttonSetStartupView);
			this.Controls.Add(this.buttonMoveViewDown);
			this.Controls.Add(this.buttonMoveViewUp);
			this.Controls.Add(this.buttonDeleteView);
			this.Controls.Add(this.buttonEditView);
			this.Controls.Add(this.buttonClose);
			this.Name = "frmManageViews";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmManageViews_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("buttonClose_Click");
			// The None text placed in the box by Clear is stored as an empty name; any other text
			// is stored trimmed.
			Program.ViewSettings.StartupViewName = txtStartupView.Text.Trim() == Program.Text.None ? "" : txtStartupView.Text.Trim();
			Program.SaveViewSettings ();
			Program.UpdateViewMenusOnEachProblemList();
			Close();
		}

		private void frmManageViews_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("frmManageViews_Load");
			Fonts.SetFonts (this);
			this.Text = Program.Text.ManageViews;
			buttonClose.Text = Program.Text.CloseButtonWAmp;
			buttonDeleteView.Text = Program.Text.DeleteViewWAmp;
			buttonEditView.Text = Program.Text.EditViewWAmp;
			buttonMoveViewDown.Text = Program.Text.MoveViewDownWAmp;
			buttonMoveViewUp.Text = Program.Text.MoveViewUpWAmp;
			buttonSetStartupView.Text = Program.Text.SetStartupViewWAmp;
			buttonClearStartupView.Text = Program.Text.ClearStartupViewQAmp;
			lblStarupView.Text = Program.Text.StartupView;

			LoadViewSettingsToForm();
		}

		private void LoadViewSettingsToForm()
		{
			lstViews.Items.Clear();
			foreach (View v in Program.ViewSettings.ViewList)
			{
				lstViews.Items.Add(v.Name);
			}
			// Edit, delete and set-startup need a selected view, so they are enabled only when
			// views exist. Selecting index 0 leaves move-up disabled, and move-down needs at least
			// a second item.
			if (Program.ViewSettings.ViewList.Count >  0)
			{
				lstViews.SelectedIndex = 0;
				buttonDeleteView.Enabled  = true;
				buttonEditView.Enabled = true;
				buttonSetStartupView.Enabled = true;
			}
			else
			{
				buttonDeleteView.Enabled  = false;
				buttonEditView.Enabled  = false;
				buttonSetStartupView.Enabled  = false;
			}
			buttonMoveViewUp.Enabled = false;
			if(lstViews.Items.Count > 1)
			{
				buttonMoveViewDown.Enabled = true;
			}
			else
			{
				buttonMoveViewDown.Enabled = false;
			}
			// The box shows the stored name directly, so an empty name appears as an empty box
			// rather than as None.
			txtStartupView.Text = Program.ViewSettings.StartupViewName;
			viewSettings = Program.ViewSettings;

		}
		private void buttonEditView_Click(object sender, System.EventArgs e)
		{
			EditView();
		}
		private void lstViews_DoubleClick(object sender, System.EventArgs e)
		{
			EditView();
		}

		private void EditView()
		{
			if (lstViews.SelectedItem == null) return;
			frmMakeView f = new frmMakeView();
			f.Text = Program.Text.EditView;
			// find selected view
			string strSelectedViewName = lstViews.SelectedItem.ToString();
			foreach(View v in viewSettings.ViewList)
			{
				if(v.Name == strSelectedViewName)
				{
					// check if this is a valid view
					ProblemReportConfiguration pConfig = Program.ActiveProblemListForm.ProjectConfiguration.ProblemReportConfiguration;
					// Editing proceeds only when FirstInvalidField returns an empty string for the
					// active problem list's report configuration. Any other result is named in the
					// warning together with the view.
					string invalidField = v.FirstInvalidField(pConfig);
					if(invalidField != "")
					{
						string msg = string.Format(Program.Text.MsgInvalidView, v.Name ,invalidField);

						UIMessageBox.Show( msg, Program.Text.CantEditView, 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					f.CopyViewToForm(v);
					DialogResult rc = f.ShowDialog();
					if(rc == DialogResult.OK)
					{
						// The result is copied into the existing View object, keeping its place in
						// the list. The reload selects index 0, so the edited item's index is
						// saved first and restored afterwards.
						v.CopyView(f.View);
						int NewSelectedIndex = lstViews.SelectedIndex;
						LoadViewSettingsToForm();
						lstViews.SelectedIndex = NewSelectedIndex;
					}
					break;
				}
			}
		}

		private void buttonDeleteView_Click(object sender, System.EventArgs e)
		{
			// This relies on a selection, which the reload provides whenever views exist; delete
			// is disabled when none do.
			int iOriginalSelection = lstViews.SelectedIndex;
			viewSettings.ViewList.RemoveAt(iOriginalSelection);
			// Only deleting the first entry clears the startup name. This matches the move
			// handlers, which keep the first slot fixed while a startup name is set.
			if (iOriginalSelection == 0 ) Program.ViewSettings.StartupViewName = "";
			LoadViewSettingsToForm();
			// Example: with A,B,C, deleting B (index 1) leaves two items and 1 >= 1, so C is
			// selected. Deleting A (index 0) gives 0 < 1, so index 0, now B, is selected.
			if (lstViews.Items.Count == 0)
			{
				buttonDeleteView.Enabled = false;
				buttonEditView.Enabled = false;
				buttonSetStartupView.Enabled = false;
				buttonMoveViewUp.Enabled = false;
				buttonMoveViewDown.Enabled = false;
			}
			else if (lstViews.Items.Count == 1)
			{
				buttonMoveViewUp.Enabled = false;
				buttonMoveViewDown.Enabled = false;
				lstViews.SelectedIndex = 0;
			}
			else if (iOriginalSelection >= (lstViews.Items.Count-1))
			{
				buttonMoveViewDown.Enabled = false;
				lstViews.SelectedIndex = lstViews.Items.Count - 1;
			}
			else if (iOriginalSelection < (lstViews.Items.Count-1))
			{
				lstViews.SelectedIndex = iOriginalSelection;
			}
		}

		private void buttonMoveViewUp_Click(object sender, System.EventArgs e)
		{
			int iOriginalSelection = lstViews.SelectedIndex;
			if (iOriginalSelection == 0) return;	// already at top of list
			if (Program.ViewSettings.StartupViewName != "" && iOriginalSelection == 1  
				) return;	// can't become startup view

			// The view is removed and reinserted one slot earlier. For example, index 2 in A,B,C,D
			// gives A,C,B,D, and the selection is set to 1 after the reload.
			View viewSave = Program.ViewSettings.ViewList[iOriginalSelection];
			Program.ViewSettings.ViewList.RemoveAt(iOriginalSelection);
			Program.ViewSettings.ViewList.Insert(iOriginalSelection -1, viewSave);
			LoadViewSettingsToForm();
			lstViews.SelectedIndex = iOriginalSelection - 1;
			lstViews.Focus();
		
		}

		private void buttonMoveViewDown_Click(object sender, System.EventArgs e)
		{
			int iOriginalSelection = lstViews.SelectedIndex;
			if (iOriginalSelection == (lstViews.Items.Count - 1)) return;	// already at bottom of list
			if (Program.ViewSettings.StartupViewName != "" && iOriginalSelection == 0  
				) return;	// can't become startup view

			// Removing the view shifts later items up, so inserting at the old index plus one puts
			// it after its former neighbour. For example, index 1 in A,B,C gives A,C,B.
			View viewSave = Program.ViewSettings.ViewList[iOriginalSelection];
			Program.ViewSettings.ViewList.RemoveAt(iOriginalSelection);
			Program.ViewSettings.ViewList.Insert(iOriginalSelection + 1, viewSave);
			LoadViewSettingsToForm();
			lstViews.SelectedIndex = iOriginalSelection + 1;
			lstViews.Focus();
		}

		private void buttonSetStartupView_Click(object sender, System.EventArgs e)
		{
			txtStartupView.Text = lstViews.SelectedItem.ToString();
			Program.ViewSettings.StartupViewName = txtStartupView.Text;
			LoadViewSettingsToForm();
		}

		private void buttonClearStartupView_Click(object sender, System.EventArgs e)
		{
			// The box shows None while the stored name is empty; Close turns None back into an
			// empty name.
			txtStartupView.Text = Program.Text.None;
			Program.ViewSettings.StartupViewName = "";
		}

		private void lstViews_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, and both move buttons are then
			// disabled. Otherwise move-up is enabled past index 0 and move-down before the last
			// index.
			int idx = ((ListBox)sender).SelectedIndex;
			if (idx == -1)
			{
				buttonMoveViewDown.Enabled = false;
				buttonMoveViewUp.Enabled = false;
			}
			else if (idx == 0)
			{
				buttonMoveViewUp.Enabled = false;
			}
			else if (idx > 0)
			{
				buttonMoveViewUp.Enabled = true;
			}

			if (idx >= 0 && lstViews.Items.Count-1 != idx)
			{
				buttonMoveViewDown.Enabled = true;
			}
			else
			{
				buttonMoveViewDown.Enabled = false;
			}

		}

		private void SelectListItem (string strItem)
		{
			lstViews.SelectedItem = strItem;
		}

		private void RenameListItem(string newName, string oldName)
		{
			// The text is replaced in place by removing and reinserting at the same index, so the
			// order is kept. An unknown old name changes nothing.
			int idx = FindListItem (oldName);
			if (idx == -1) return;
			lstViews.Items.RemoveAt(idx);
			lstViews.Items.Insert(idx, newName);
		}

		private int FindListItem (string itemName)
		{
			// Exact, case-sensitive linear search that returns the first matching index or -1.
			for (int i = 0; i < lstViews.Items.Count; i++)
			{
				if(itemName == lstViews.Items[i].ToString())
				{
					return i;
				}
			}
			return -1;
		}
	}
}
