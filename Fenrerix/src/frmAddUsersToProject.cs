/*
 * A modal picker that adds users to a project: the caller fills the list with AddUsernameToList
 * before showing it, and each add passes the chosen name to the owning frmConfigureProject, which
 * resolves and stores the user. The entry is then removed here so it cannot be added twice. Load
 * selects the first name, and Activated disables the dialog once the list is empty.
 */
using System;
using System.Windows.Forms;


namespace Fenrerix
{
	internal class frmAddUsersToProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.Label lblUsersNotInProject;
        public ProjectConfiguration ProjectConfiguration;

		private System.ComponentModel.Container components = null;

		public frmAddUsersToProject()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{components.Dispose();}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddUsersToProject));
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.lblUsersNotInProject = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstUsers
            // 
            resources.ApplyResources(this.lstUsers, "lstUsers");
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Sorted = true;
            this.lstUsers.DoubleClick += new System.EventHandler(this.lstUsers_DoubleClick);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // lblUsersNotInProject
            // 
            resources.ApplyResources(this.lblUsersNotInProject, "lblUsersNotInProject");
            this.lblUsersNotInProject.Name = "lblUsersNotInProject";
            // 
            // frmAddUsersToProject
            // 
            this.AcceptButton = this.buttonAdd;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lblUsersNotInProject);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.lstUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddUsersToProject";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmAddUsersToProject_Activated);
            this.Load += new System.EventHandler(this.frmAddUsersToProject_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


		private void buttonClose_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonClose_Click");
			this.lstUsers.Items.Clear();
			this.Close();
			// Close and DialogResult.OK are both set, so the caller sees OK even though no
			// separate confirm step exists; users were already added one by one.
			this.DialogResult=DialogResult.OK;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonAdd_Click");
			AddUserToProject();
		}

		private void lstUsers_DoubleClick(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("lstUsers_DoubleClick");
			AddUserToProject();
		}
		/// <summary>
		/// The Owner cast requires the dialog to be shown with a frmConfigureProject owner, and a
		/// list item must be selected, since SelectedIndex -1 would make the Items lookup throw.
		/// </summary>
		private void AddUserToProject()
		{
			frmConfigureProject frm= (frmConfigureProject)this.Owner;
			int i=this.lstUsers.SelectedIndex;
            String userName = this.lstUsers.Items[this.lstUsers.SelectedIndex].ToString();
            ProjectUser user = frm.GetUserInKeyList(userName);
			frm.AddUser(user);
			this.lstUsers.Items.RemoveAt(i);
			// An empty list has nothing left to add, so both controls are disabled rather than
			// left with no selection.
			if(this.lstUsers.Items.Count==0)
			{
				this.buttonAdd.Enabled=false;
				this.lstUsers.Enabled=false;
			}
			else
			{
				// Keeps the selection near the removed row: with 3 names and index 2 removed,
				// Count becomes 2, so 2 is not below 2 and index 1 is selected.
				if(i < this.lstUsers.Items.Count)
					this.lstUsers.SelectedIndex=i;
				else
					this.lstUsers.SelectedIndex=this.lstUsers.Items.Count-1;
			}
		}
		/// <summary>
		/// Names added after Load has run are listed but not auto-selected.
		/// </summary>
		public void AddUsernameToList(String username)
		{
			this.lstUsers.Items.Add(username);
		}

		private void frmAddUsersToProject_Load(object sender, System.EventArgs e)
		{
			Fonts.SetFonts(this);
			this.Text      =Program.Text.AddUsersToProject;
			this.lblUsersNotInProject.Text=Program.Text.UsersNotInProject;
			this.buttonAdd.Text  =Program.Text.AddUserWAmp;
			this.buttonClose.Text=Program.Text.CloseButtonWAmp;
			// Selecting the first name gives the Add button and Enter key a valid SelectedIndex.
			if(this.lstUsers.Items.Count>0)
				this.lstUsers.SelectedIndex=0;
		}

		private void frmAddUsersToProject_Activated(object sender, System.EventArgs e)
		{
			// Activated is raised each time the form regains focus, so the list is disabled before
			// the message is shown, and the message is shown only while the list is still enabled.
			if(lstUsers.Items.Count==0 && this.lstUsers.Enabled)
			{
				this.buttonAdd.Enabled=false;
				this.lstUsers.Enabled=false;
				UIMessageBox.Show(Program.Text.MsgAllUsersInProject,"PR-Tracker",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}
	}
}
