/*
 * A modal dialog for choosing between a restricted and an unrestricted user security mode, shown
 * as two radio buttons. On load, its captions are replaced with strings from Program.Text. The
 * UserSecurityMode property reads and sets the choice from the radio buttons. OK refuses the
 * restricted choice when the current Windows user name is not a valid login option.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for frmUserSecurity.
	/// </summary>
	internal class frmUserSecurity : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button	buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.RadioButton optionRestricted;
		private System.Windows.Forms.RadioButton optionUnrestricted;
		private System.Windows.Forms.Label labelRestricted;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmUserSecurity()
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
				if( components != null )
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserSecurity));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.optionRestricted = new System.Windows.Forms.RadioButton();
			this.optionUnrestricted = new System.Windows.Forms.RadioButton();
			this.labelRestricted = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// optionRestricted
			// 
			resources.ApplyResources(this.optionRestricted, "optionRestricted");
			this.optionRestricted.Name = "optionRestricted";
			// 
			// optionUnrestricted
			// 
			resources.ApplyResources(this.optionUnrestricted, "optionUnrestricted");
			this.optionUnrestricted.Name = "optionUnrestricted";
			// 
			// labelRestricted
			// 
			resources.ApplyResources(this.labelRestricted, "labelRestricted");
			this.labelRestricted.Name = "labelRestricted";
			this.labelRestricted.Click += new System.EventHandler(this.labelRestricted_Click);
			// 
			// frmUserSecurity
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelRestricted,
																		  this.optionUnrestricted,
																		  this.optionRestricted,
																		  this.buttonOK,
																		  this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmUserSecurity";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmUserSecurity_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The getter returns Restricted only when optionRestricted is checked, so any other state,
		/// including neither button checked, reads as Unrestricted.
		/// </summary>
		public UserSecurityMode UserSecurityMode
		{
			get
			{
				return (this.optionRestricted.Checked) ? UserSecurityMode.Restricted : UserSecurityMode.Unrestricted;
			}

			set
			{
				// Any value other than Restricted checks optionUnrestricted, and WinForms radio
				// buttons in the same container clear each other.
				if (value == UserSecurityMode.Restricted)
					this.optionRestricted.Checked = true ;
				else
					this.optionUnrestricted.Checked = true ;
			}
		}

		#region Events

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonOK_Click") ;

			if (optionRestricted.Checked)
			{
				// The dialog stays open after this warning, so the user must pick Unrestricted or
				// Cancel.
				if (!Program.User.IsValidLoginOption(Program.WindowsUserName))
				{
					string buffer = string.Format(Program.Text.MsgCantChangeSecuritySettings,  Program.User.ExpectedLoginNames(), Program.WindowsUserName);
					UIMessageBox.Show(buffer, Program.Text.CantChangeSecuritySettings, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
					return ;
				}
			}

			// Setting DialogResult closes the modal dialog; the caller takes UserSecurityMode into
			// its own copy of the key.
			DialogResult = DialogResult.OK ;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonCancel_Click") ;
			DialogResult = DialogResult.Cancel ;		
		}

		private void labelRestricted_Click(object sender, System.EventArgs e)
		{
			// Makes the explanatory label act as part of the restricted radio button.
			optionRestricted.Checked = true ;		
		}

		private void frmUserSecurity_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("frmUserSecurity_Load");
			Fonts.SetFonts(this);

			// These replace the texts applied from resources in InitializeComponent, so the shown
			// wording comes from Program.Text.
			Text = Program.Text.SetUserSecurity ;
			optionRestricted.Text = Program.Text.RestrictUserNameWLoginName ;
			optionUnrestricted.Text = Program.Text.DontRestrictUserName ;
			labelRestricted.Text = Program.Text.LabelOptionVerifyNamesMatched ;
			buttonCancel.Text = Program.Text.Cancel ;
			buttonOK.Text = Program.Text.OK;
		}

		#endregion
	}
}
