/*
 * Shows a fixed dialog with twelve privilege checkboxes, fills its captions from Program.Text when
 * it loads, and converts those checkboxes to and from a UserPrivileges record through one
 * property. The checkboxes exist once the constructor has run InitializeComponent, so a caller can
 * set UserPrivileges before showing the dialog and read it back afterwards. The OK and Cancel
 * handlers only set DialogResult, which ends a modal dialog.
 */
using System;
using System.Windows.Forms;
using Fenrerix;

namespace Fenrerix
{
class frmDefaultUserPrivileges : Form
	{

		#region Windows Form - Generated Code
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
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelMessage;
		private System.ComponentModel.IContainer components = null;

		public frmDefaultUserPrivileges()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

		}

		#endregion

		// Event Handlers
		private void frmDefaultUserPrivileges_Load(object sender, System.EventArgs e)
		{

			Fonts.SetFonts(this);
			// Replaces the "#"-prefixed placeholder captions set in InitializeComponent with the
			// program's strings.
			this.Text = Program.Text.SetupDefaultUserPrivileges;
			this.labelMessage.Text = Program.Text.DefaultUserPrivilegeNote;
			this.buttonCancel.Text = Program.Text.Cancel;
			this.buttonOK.Text = Program.Text.OK;
			this.chkAppend.Text = Program.Text.Append;
			this.chkAssign.Text = Program.Text.AssignWAmp;
			this.chkClose.Text = Program.Text.CloseWAmp;
			this.chkDelete.Text = Program.Text.Delete;
			this.chkFail.Text = Program.Text.FailWAmp;
			this.chkInvestigate.Text = Program.Text.InvestigateWAmp;
			this.chkModify.Text = Program.Text.ModifyWAmp;
			this.chkOriginate.Text = Program.Text.OriginateWAmp;
			this.chkPostpone.Text = Program.Text.PostponeWAmp;
			this.chkResolve.Text = Program.Text.ResolveWAmp;
			this.chkSetup.Text = Program.Text.SetupWAmp;
			this.chkVerify.Text = Program.Text.VerifyWAmp;
		}

		/// <summary>
		/// The getter builds a new record from the checkbox states on every read, so editing the
		/// returned record does not change the checkboxes. The setter copies each flag back to its
		/// own checkbox. Each of the twelve flags is paired with one checkbox in both directions,
		/// so a new privilege needs a line in each accessor.
		/// </summary>
		public UserPrivileges UserPrivileges
		{
			get
			{
				UserPrivileges REC = new UserPrivileges();
				REC.AppendPrivilege = this.chkAppend.Checked;
				REC.AssignPrivilege = this.chkAssign.Checked;
				REC.ClosePrivilege = this.chkClose.Checked;
				REC.DeletePrivilege = this.chkDelete.Checked;
				REC.FailPrivilege = this.chkFail.Checked;
				REC.InvestigatePrivilege = this.chkInvestigate.Checked;
				REC.ModifyPrivilege = this.chkModify.Checked;
				REC.OriginatePrivilege = this.chkOriginate.Checked;
				REC.PostponePrivilege = this.chkPostpone.Checked;
				REC.ResolvePrivilege = this.chkResolve.Checked;
				REC.SetupPrivilege = this.chkSetup.Checked;
				REC.VerifyPrivilege = this.chkVerify.Checked;
				return REC;
			}
			set
			{
				this.chkAppend.Checked = value.AppendPrivilege;
				this.chkAssign.Checked = value.AssignPrivilege;
				this.chkClose.Checked = value.ClosePrivilege;
				this.chkDelete.Checked = value.DeletePrivilege;
				this.chkFail.Checked = value.FailPrivilege;
				this.chkInvestigate.Checked = value.InvestigatePrivilege;
				this.chkModify.Checked = value.ModifyPrivilege;
				this.chkOriginate.Checked = value.OriginatePrivilege;
				this.chkPostpone.Checked = value.PostponePrivilege;
				this.chkResolve.Checked = value.ResolvePrivilege;
				this.chkSetup.Checked = value.SetupPrivilege;
				this.chkVerify.Checked = value.VerifyPrivilege;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
		// buttonOK has no DialogResult of its own in the designer, so this assignment is what ends
		// the dialog. Because it is the AcceptButton, Enter also runs this handler.
		this.DialogResult = DialogResult.OK;
			
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// buttonCancel already carries DialogResult.Cancel and is the CancelButton, so Escape
			// also ends the dialog with Cancel.
			this.DialogResult = DialogResult.Cancel;
		}

		
		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
		// The designer components are released only on an explicit Dispose, while base.Dispose
		// runs in both cases.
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
		private void InitializeComponent() {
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
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// chkSetup
			// 
			this.chkSetup.AutoSize = true;
			this.chkSetup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkSetup.Location = new System.Drawing.Point(326, 149);
			this.chkSetup.Name = "chkSetup";
			this.chkSetup.Size = new System.Drawing.Size(61, 17);
			this.chkSetup.TabIndex = 23;
			this.chkSetup.Text = "#&Setup";
			// 
			// chkDelete
			// 
			this.chkDelete.AutoSize = true;
			this.chkDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkDelete.Location = new System.Drawing.Point(326, 125);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Size = new System.Drawing.Size(64, 17);
			this.chkDelete.TabIndex = 22;
			this.chkDelete.Text = "#&Delete";
			// 
			// chkModify
			// 
			this.chkModify.AutoSize = true;
			this.chkModify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkModify.Location = new System.Drawing.Point(326, 101);
			this.chkModify.Name = "chkModify";
			this.chkModify.Size = new System.Drawing.Size(64, 17);
			this.chkModify.TabIndex = 21;
			this.chkModify.Text = "#&Modify";
			// 
			// chkAppend
			// 
			this.chkAppend.AutoSize = true;
			this.chkAppend.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkAppend.Location = new System.Drawing.Point(326, 77);
			this.chkAppend.Name = "chkAppend";
			this.chkAppend.Size = new System.Drawing.Size(70, 17);
			this.chkAppend.TabIndex = 20;
			this.chkAppend.Text = "#Append";
			// 
			// chkClose
			// 
			this.chkClose.AutoSize = true;
			this.chkClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkClose.Location = new System.Drawing.Point(174, 147);
			this.chkClose.Name = "chkClose";
			this.chkClose.Size = new System.Drawing.Size(59, 17);
			this.chkClose.TabIndex = 19;
			this.chkClose.Text = "#&Close";
			// 
			// chkFail
			// 
			this.chkFail.AutoSize = true;
			this.chkFail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkFail.Location = new System.Drawing.Point(174, 123);
			this.chkFail.Name = "chkFail";
			this.chkFail.Size = new System.Drawing.Size(49, 17);
			this.chkFail.TabIndex = 18;
			this.chkFail.Text = "#&Fail";
			// 
			// chkVerify
			// 
			this.chkVerify.AutoSize = true;
			this.chkVerify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkVerify.Location = new System.Drawing.Point(174, 99);
			this.chkVerify.Name = "chkVerify";
			this.chkVerify.Size = new System.Drawing.Size(59, 17);
			this.chkVerify.TabIndex = 17;
			this.chkVerify.Text = "#&Verify";
			// 
			// chkResolve
			// 
			this.chkResolve.AutoSize = true;
			this.chkResolve.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkResolve.Location = new System.Drawing.Point(174, 77);
			this.chkResolve.Name = "chkResolve";
			this.chkResolve.Size = new System.Drawing.Size(72, 17);
			this.chkResolve.TabIndex = 16;
			this.chkResolve.Text = "#&Resolve";
			// 
			// chkInvestigate
			// 
			this.chkInvestigate.AutoSize = true;
			this.chkInvestigate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkInvestigate.Location = new System.Drawing.Point(22, 149);
			this.chkInvestigate.Name = "chkInvestigate";
			this.chkInvestigate.Size = new System.Drawing.Size(85, 17);
			this.chkInvestigate.TabIndex = 15;
			this.chkInvestigate.Text = "#&Investigate";
			// 
			// chkPostpone
			// 
			this.chkPostpone.AutoSize = true;
			this.chkPostpone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkPostpone.Location = new System.Drawing.Point(22, 125);
			this.chkPostpone.Name = "chkPostpone";
			this.chkPostpone.Size = new System.Drawing.Size(78, 17);
			this.chkPostpone.TabIndex = 14;
			this.chkPostpone.Text = "#&Postpone";
			// 
			// chkAssign
			// 
			this.chkAssign.AutoSize = true;
			this.chkAssign.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkAssign.Location = new System.Drawing.Point(22, 101);
			this.chkAssign.Name = "chkAssign";
			this.chkAssign.Size = new System.Drawing.Size(64, 17);
			this.chkAssign.TabIndex = 13;
			this.chkAssign.Text = "#&Assign";
			// 
			// chkOriginate
			// 
			this.chkOriginate.AutoSize = true;
			this.chkOriginate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkOriginate.Location = new System.Drawing.Point(22, 77);
			this.chkOriginate.Name = "chkOriginate";
			this.chkOriginate.Size = new System.Drawing.Size(106, 17);
			this.chkOriginate.TabIndex = 12;
			this.chkOriginate.Text = "#&Originate (New)";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCancel.Location = new System.Drawing.Point(233, 183);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 23);
			this.buttonCancel.TabIndex = 25;
			this.buttonCancel.Text = "#&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonOK.Location = new System.Drawing.Point(121, 183);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 23);
			this.buttonOK.TabIndex = 24;
			this.buttonOK.Text = "#&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(19, 18);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(419, 45);
			this.labelMessage.TabIndex = 26;
			this.labelMessage.Text = "#When a user installs PR-Tracker, they will have the default privileges listed b" +
    "elow until the privileges are modified by someone with Setup privilege.";
			// 
			// frmDefaultUserPrivileges
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(458, 231);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.chkSetup);
			this.Controls.Add(this.chkDelete);
			this.Controls.Add(this.chkModify);
			this.Controls.Add(this.chkAppend);
			this.Controls.Add(this.chkClose);
			this.Controls.Add(this.chkFail);
			this.Controls.Add(this.chkVerify);
			this.Controls.Add(this.chkResolve);
			this.Controls.Add(this.chkInvestigate);
			this.Controls.Add(this.chkPostpone);
			this.Controls.Add(this.chkAssign);
			this.Controls.Add(this.chkOriginate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmDefaultUserPrivileges";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Setup Default User Privileges";
			this.Load += new System.EventHandler(this.frmDefaultUserPrivileges_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		}

}
