/*
 * A dialog that edits one user: name, e-mail address, twelve privilege check boxes and a list of
 * Windows logins. Callers load it through the User property, show it, and on OK read User back.
 * The getter builds a new User from the controls on each call, marked active and keeping the ID
 * that was loaded. The form's Tag picks the mode: "Add User" makes OK reject a name held by an
 * active user, and "Change User" makes the name read-only. Logins are edited in a separate dialog
 * opened from the login box's button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Fenrerix
{
	internal class frmSetupUser : System.Windows.Forms.Form
	{
		private Button buttonOK;
		private Button buttonCancel;
		#region Windows designer fields
		private Label lblUserName;
		private Label lblEmailAddress;
		private Label lblLoginName;
		private GroupBox groupBox1;
		private CheckBox chkSetup;
		private CheckBox chkDelete;
		private CheckBox chkModify;
		private CheckBox chkAppend;
		private CheckBox chkClose;
		private CheckBox chkFail;
		private CheckBox chkVerify;
		private CheckBox chkResolve;
		private CheckBox chkInvestigate;
		private CheckBox chkPostpone;
		private CheckBox chkAssign;
		private CheckBox chkOriginate;
		private TextBox txtUserName;
		private TextBox txtEmailAddress;
		private Button buttonHelp;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor utxtLoginOptions;
		#endregion
		private System.ComponentModel.Container components = null;
		private int m_UserID;
		/// <summary>
		/// The login list shown in utxtLoginOptions. CopyLoginOptionsToForm replaces the whole
		/// list, and the User getter hands this same list out.
		/// </summary>
		private List<UserLogin> m_LoginOptions = new List<UserLogin>();

		public frmSetupUser()
		{
			InitializeComponent();
			// Typed names are capped at 25 characters.
			txtUserName.MaxLength = 25;
		}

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetupUser));
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtEmailAddress = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblEmailAddress = new System.Windows.Forms.Label();
			this.lblLoginName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkSetup = new System.Windows.Forms.CheckBox();
			this.chkDelete = new System.Windows.Forms.CheckBox();
			this.chkModify = new System.Windows.Forms.CheckBox();
			this.chkAppend = new System.Windows.Forms.CheckBox();
			this.chkClose = new System.Windows.Forms.CheckBox();
			this.chkFail = new System.Windows.Forms.CheckBox();
			this.chkVerify = new System.Windows.Forms.CheckBox();
			this.chkResolve = new System.Windows.Forms.CheckBox();
			this.chkInvestigate = new System.Windows.Forms.CheckBox();
			this.chkPostpone = new System.Windows.Forms.CheckBox();
			this.chkAssign = new System.Windows.Forms.CheckBox();
			this.chkOriginate = new System.Windows.Forms.CheckBox();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.utxtLoginOptions = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.utxtLoginOptions)).BeginInit();
			this.SuspendLayout();
			// 
			// txtUserName
			// 
			resources.ApplyResources(this.txtUserName, "txtUserName");
			this.txtUserName.Name = "txtUserName";
			// 
			// txtEmailAddress
			// 
			resources.ApplyResources(this.txtEmailAddress, "txtEmailAddress");
			this.txtEmailAddress.Name = "txtEmailAddress";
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// lblUserName
			// 
			resources.ApplyResources(this.lblUserName, "lblUserName");
			this.lblUserName.Name = "lblUserName";
			// 
			// lblEmailAddress
			// 
			resources.ApplyResources(this.lblEmailAddress, "lblEmailAddress");
			this.lblEmailAddress.Name = "lblEmailAddress";
			// 
			// lblLoginName
			// 
			resources.ApplyResources(this.lblLoginName, "lblLoginName");
			this.lblLoginName.Name = "lblLoginName";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkSetup);
			this.groupBox1.Controls.Add(this.chkDelete);
			this.groupBox1.Controls.Add(this.chkModify);
			this.groupBox1.Controls.Add(this.chkAppend);
			this.groupBox1.Controls.Add(this.chkClose);
			this.groupBox1.Controls.Add(this.chkFail);
			this.groupBox1.Controls.Add(this.chkVerify);
			this.groupBox1.Controls.Add(this.chkResolve);
			this.groupBox1.Controls.Add(this.chkInvestigate);
			this.groupBox1.Controls.Add(this.chkPostpone);
			this.groupBox1.Controls.Add(this.chkAssign);
			this.groupBox1.Controls.Add(this.chkOriginate);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// chkSetup
			// 
			resources.ApplyResources(this.chkSetup, "chkSetup");
			this.chkSetup.Name = "chkSetup";
			// 
			// chkDelete
			// 
			resources.ApplyResources(this.chkDelete, "chkDelete");
			this.chkDelete.Name = "chkDelete";
			// 
			// chkModify
			// 
			resources.ApplyResources(this.chkModify, "chkModify");
			this.chkModify.Name = "chkModify";
			// 
			// chkAppend
			// 
			resources.ApplyResources(this.chkAppend, "chkAppend");
			this.chkAppend.Name = "chkAppend";
			// 
			// chkClose
			// 
			resources.ApplyResources(this.chkClose, "chkClose");
			this.chkClose.Name = "chkClose";
			// 
			// chkFail
			// 
			resources.ApplyResources(this.chkFail, "chkFail");
			this.chkFail.Name = "chkFail";
			// 
			// chkVerify
			// 
			resources.ApplyResources(this.chkVerify, "chkVerify");
			this.chkVerify.Name = "chkVerify";
			// 
			// chkResolve
			// 
			resources.ApplyResources(this.chkResolve, "chkResolve");
			this.chkResolve.Name = "chkResolve";
			// 
			// chkInvestigate
			// 
			resources.ApplyResources(this.chkInvestigate, "chkInvestigate");
			this.chkInvestigate.Name = "chkInvestigate";
			// 
			// chkPostpone
			// 
			resources.ApplyResources(this.chkPostpone, "chkPostpone");
			this.chkPostpone.Name = "chkPostpone";
			// 
			// chkAssign
			// 
			resources.ApplyResources(this.chkAssign, "chkAssign");
			this.chkAssign.Name = "chkAssign";
			// 
			// chkOriginate
			// 
			resources.ApplyResources(this.chkOriginate, "chkOriginate");
			this.chkOriginate.Name = "chkOriginate";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// utxtLoginOptions
			// 
			resources.ApplyResources(this.utxtLoginOptions, "utxtLoginOptions");
			editorButton1.Key = "Edit";
			resources.ApplyResources(editorButton1, "editorButton1");
			this.utxtLoginOptions.ButtonsRight.Add(editorButton1);
			this.utxtLoginOptions.Name = "utxtLoginOptions";
			this.utxtLoginOptions.ReadOnly = true;
			this.utxtLoginOptions.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.utxtLoginOptions_EditorButtonClick);
			// 
			// frmSetupUser
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.utxtLoginOptions);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblLoginName);
			this.Controls.Add(this.lblEmailAddress);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.txtEmailAddress);
			this.Controls.Add(this.txtUserName);
			this.Name = "frmSetupUser";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmSetupUser_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.utxtLoginOptions)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Maps each of the twelve privilege flags to its check box; the getter reads them back
		/// into a new UserPrivileges each time.
		/// </summary>
		public UserPrivileges UserPrivileges
        {
			get
            {
				UserPrivileges privs = new UserPrivileges();
				privs.AppendPrivilege = chkAppend.Checked;
				privs.AssignPrivilege = chkAssign.Checked;
				privs.ClosePrivilege = chkClose.Checked;
				privs.DeletePrivilege = chkDelete.Checked;
				privs.FailPrivilege = chkFail.Checked;
				privs.InvestigatePrivilege = chkInvestigate.Checked;
				privs.ModifyPrivilege = chkModify.Checked;
				privs.OriginatePrivilege = chkOriginate.Checked;
				privs.PostponePrivilege = chkPostpone.Checked;
				privs.ResolvePrivilege = chkResolve.Checked;
				privs.SetupPrivilege = chkSetup.Checked;
				privs.VerifyPrivilege = chkVerify.Checked;
				return privs;
			}

			set
            {
				chkAppend.Checked = value.AppendPrivilege;
				chkAssign.Checked = value.AssignPrivilege;
				chkClose.Checked = value.ClosePrivilege;
				chkDelete.Checked = value.DeletePrivilege;
				chkFail.Checked = value.FailPrivilege;
				chkInvestigate.Checked = value.InvestigatePrivilege;
				chkModify.Checked = value.ModifyPrivilege;
				chkOriginate.Checked = value.OriginatePrivilege;
				chkPostpone.Checked = value.PostponePrivilege;
				chkResolve.Checked = value.ResolvePrivilege;
				chkSetup.Checked = value.SetupPrivilege;
				chkVerify.Checked = value.VerifyPrivilege;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonOK_Click");
			// The trimmed text is written back, so the blank check and the User getter both see
			// it; for example "  " becomes empty and is rejected.
			txtUserName.Text = txtUserName.Text.Trim();
			txtEmailAddress.Text = txtEmailAddress.Text.Trim();
			if (txtUserName.Text == "")
				{
				UIMessageBox.Show(Program.Text.UserNameBlank, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtUserName.Focus();
                return;
			}
			if ((string)this.Tag == "Add User")
			{
				User preExistingUser = Program.Key.GetUser(txtUserName.Text);
				// An inactive user with the same name does not block adding, and no name check
				// runs in other modes.
				if (preExistingUser != null)
                {
					if(preExistingUser.IsActive)
                    {
						UIMessageBox.Show(String.Format(Program.Text.MsgAlreadyAConfiguredUser, txtUserName.Text), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}
			// When the form is shown with ShowDialog, setting DialogResult closes it; the early
			// returns above keep it open so the entry can be corrected.
			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonCancel_Click");
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void CopyLoginOptionsToForm(List<UserLogin> loginOptions)
		{
			m_LoginOptions = loginOptions;
			if (loginOptions.Count == 1)
			{
				utxtLoginOptions.Text = loginOptions[0].Domain + @"\" + loginOptions[0].WindowsUsername;

			}
			else if (loginOptions.Count > 1)
			{
				utxtLoginOptions.Text = Program.Text.CollectionWParen;
			}
		}

		private void EditLoginOptions()
		{
			frmUserLoginOptions userLoginOptions = new frmUserLoginOptions();
			// Seeds the login dialog from the User getter, so it gets the name typed so far and
			// the current m_LoginOptions; the list is replaced only if that dialog returns OK.
			userLoginOptions.Username = User.Username;
			userLoginOptions.LoginOptions = this.User.LoginOptions;
			DialogResult createLoginResult = userLoginOptions.ShowDialog();
			if (createLoginResult == DialogResult.OK)
			{
				this.CopyLoginOptionsToForm(userLoginOptions.LoginOptions);
			}
		}

		public User User
		{
			get
            {
				User user = new User();
				user.UserID = m_UserID;
				user.IsActive = true;
				user.Username = txtUserName.Text;
				user.EmailAddress = txtEmailAddress.Text; ;
				user.Privileges = this.UserPrivileges;
				user.LoginOptions = m_LoginOptions;
				return user;
			}

			set
            {
				m_UserID = value.UserID;
				txtUserName.Text = value.Username;
				txtEmailAddress.Text = value.EmailAddress;
				// value.Privileges and value.LoginOptions are both dereferenced here, so neither
				// may be null.
				this.UserPrivileges = value.Privileges;
				this.CopyLoginOptionsToForm(value.LoginOptions);
			}
		}

		private void utxtLoginOptions_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			ExManager.AddEvent("utxtLoginOptions_EditorButtonClick");
			EditLoginOptions();
		}

		private void frmSetupUser_Load(object sender, EventArgs e)
		{
			Fonts.SetFonts(this);
			// Runs on Load, so User must be set before the form is shown; editing the user named
			// in Program.Settings.User locks the setup privilege box.
			if (Program.Settings.User == txtUserName.Text)
            {
				chkSetup.Enabled = false;
            }
			Text = Program.Text.SetupUser;
			lblUserName.Text = Program.Text.Username;
			lblEmailAddress.Text = Program.Text.EmailAddress;
			lblLoginName.Text = Program.Text.WindowsLogins;
			groupBox1.Text = Program.Text.Privileges;
			chkOriginate.Text = Program.Text.OriginateWAmp;
			chkAssign.Text = Program.Text.AssignWAmp;
			chkAppend.Text = Program.Text.Append;
			chkClose.Text = Program.Text.CloseWAmp;
			chkDelete.Text = Program.Text.Delete;
			chkFail.Text = Program.Text.FailWAmp;
			chkInvestigate.Text = Program.Text.InvestigateWAmp;
			chkModify.Text = Program.Text.ModifyWAmp;
			chkPostpone.Text = Program.Text.PostponeWAmp;
			chkResolve.Text = Program.Text.ResolveWAmp;
			chkVerify.Text = Program.Text.VerifyWAmp;
			chkSetup.Text = Program.Text.SetupWAmp;
			buttonCancel.Text = Program.Text.Cancel;
			buttonHelp.Text = Program.Text.HelpWAmp;
			buttonOK.Text = Program.Text.OK;
			// The Tag must be set before showing for the read-only name to take effect.
			if ((string)this.Tag == "Change User")
			{
				txtUserName.ReadOnly = true;
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonHelp_Click");
			System.Windows.Forms.Help.ShowHelp(this, "Prtracker.chm", HelpNavigator.Topic, @"ManagingUsers.html");
		}
	}
}
