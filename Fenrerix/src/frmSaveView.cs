/*
 * Lets the user name the View held in NewView and add it to the saved view list, optionally making
 * it the startup view. The caller must set NewView before Yes is pressed, because a valid name is
 * written straight into it. Yes checks the trimmed name and then either shows a warning and keeps
 * the dialog open, or saves the view settings, refreshes the view menu of each problem list and
 * closes. No is the cancel button and closes the dialog through its DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for frmSaveView.
	/// </summary>
	internal class frmSaveView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtViewName;
		private System.Windows.Forms.Label labelViewName;
		private System.Windows.Forms.Label labelAddView;
		private System.Windows.Forms.CheckBox chkStartupView;
		private System.Windows.Forms.Button buttonNo;
		private System.Windows.Forms.Button buttonYes;
		public View NewView;

		private System.ComponentModel.Container components = null;

		public frmSaveView()
		{
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveView));
			this.txtViewName = new System.Windows.Forms.TextBox();
			this.labelViewName = new System.Windows.Forms.Label();
			this.labelAddView = new System.Windows.Forms.Label();
			this.chkStartupView = new System.Windows.Forms.CheckBox();
			this.buttonNo = new System.Windows.Forms.Button();
			this.buttonYes = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtViewName
			// 
			resources.ApplyResources(this.txtViewName, "txtViewName");
			this.txtViewName.Name = "txtViewName";
			// 
			// labelViewName
			// 
			resources.ApplyResources(this.labelViewName, "labelViewName");
			this.labelViewName.Name = "labelViewName";
			// 
			// labelAddView
			// 
			resources.ApplyResources(this.labelAddView, "labelAddView");
			this.labelAddView.Name = "labelAddView";
			// 
			// chkStartupView
			// 
			resources.ApplyResources(this.chkStartupView, "chkStartupView");
			this.chkStartupView.Name = "chkStartupView";
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonNo, "buttonNo");
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// buttonYes
			// 
			resources.ApplyResources(this.buttonYes, "buttonYes");
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// frmSaveView
			// 
			this.AcceptButton = this.buttonYes;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonNo;
			this.ControlBox = false;
			this.Controls.Add(this.txtViewName);
			this.Controls.Add(this.labelViewName);
			this.Controls.Add(this.labelAddView);
			this.Controls.Add(this.chkStartupView);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonYes);
			this.Name = "frmSaveView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmSaveView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Returns the text without trimming; the trimmed form is used only when the view is saved.
		/// </summary>
		public string ViewName
		{
			get
			{
				return txtViewName.Text;
			}
			set
			{
				txtViewName.Text = value;
			}
		}

		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonYes_Click");
			string viewName = txtViewName.Text.Trim();
			// The checks run in this order, so a blank name is reported before the view limit or a
			// name clash.
			if(viewName == "")
			{
				UIMessageBox.Show(Program.Text.MustEnterViewName, Program.Text.CantSaveView, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if(Program.ViewSettings.ViewList.Count >= Program.ViewSettings.MaximumViewCount)
			{
				string m = string.Format(Program.Text.MsgMaxViews, Program.ViewSettings.MaximumViewCount);
				UIMessageBox.Show(m, Program.Text.CantSaveView, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Yes stays disabled for the rest of this dialog's life, leaving No as the way
				// out.
				buttonYes.Enabled = false;
			}
			else if(Program.ViewSettings.ViewNameAlreadyInUse(viewName))
			{
				UIMessageBox.Show(Program.Text.MsgViewNameInUse, Program.Text.CantSaveView, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// The caller's NewView object itself is renamed and stored in the list.
				NewView.Name = viewName;
				Program.ViewSettings.ViewList.Add(NewView);
				if(chkStartupView.Checked)
					Program.ViewSettings.StartupViewName = viewName;
				Program.SaveViewSettings();
				Program.UpdateViewMenusOnEachProblemList();
				Close();
			}
		}

		private void frmSaveView_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("frmSaveView_Load");
			// Fonts and localized texts are applied at load, replacing the texts taken from
			// resources.
			Fonts.SetFonts( this );
			this.Text = Program.Text.SaveView;
			labelAddView.Text = Program.Text.AddToViewMenu;
			labelViewName.Text = Program.Text.ViewNameWAmp;
			chkStartupView.Text = Program.Text.MakeThisStartupView;
			buttonNo.Text = Program.Text.NoWAmp;
			buttonYes.Text = Program.Text.YesWAmp;
		}

		/// <summary>
		/// Only logs the click; the form closes because this button's DialogResult is Cancel.
		/// </summary>
		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonNo_Click");
		}
	}
}
