/*
 * Runs a fixed dialog for viewing and entering the organization name, registration number and
 * license code. On load it fills the labels from Program.Text and the fields from Program.Key,
 * describes the current license and reads the agreement text from the startup folder. On OK the
 * entered values are normalized and decoded by ComputeUserCounts. Each license kind is then tried
 * in priority order, and an accepted code is copied into Program.Key and saved to the key file in
 * the database folder. Invalid registrations are counted across dialogs by a static counter, and
 * hidden Ctrl+Alt keys in the code box clear or restore the fields.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Timers;

namespace Fenrerix
{
	//*****************************************************
	//* class frmLicenseSetup
	//*****************************************************
	internal class frmLicenseSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so invalid attempts add up for the life of the process rather than per dialog.
		/// </summary>
		private static int m_InvalidLicenseCount = 0;

		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.TextBox txtLicenseDescription;
		private System.Windows.Forms.TextBox txtLicenseAgreement;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOrderPrtracker;
		private System.Windows.Forms.Button buttonWWW;
		private System.Windows.Forms.Label lblOrganizationName;
		private System.Windows.Forms.Label lblRegistrationNumber;
		private System.Windows.Forms.Label lblLicenseDescription;
		private System.Windows.Forms.Label lblLicenseCode;
		private System.Windows.Forms.Label lblUpgradeMessage;
		private System.Windows.Forms.CheckBox chkDontShow;
		private System.Windows.Forms.Label lblCopyRight;
		private System.Windows.Forms.TextBox txtRegistrationNumber;
		private System.Windows.Forms.TextBox txtLicenseCode;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set only by Ctrl+Alt+D; lets OK store an empty license.
		/// </summary>
		private bool m_ClearLicense = false;

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		public frmLicenseSetup()
		{
			// Required for Win Form Designer support.
			InitializeComponent();
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private string MakeLicenseDescription()
		{
			// Takes the first kind the key holds, in the order subscription, 6xx, 5xx, 4xx. At
			// each level a positive count means licensed users and a negative one means an
			// evaluation shown by its magnitude, e.g. LicensedUsers600 = -30 formats
			// EvaluationLicense with 30. Zero at every level gives NotRegistered.
			int userCount6xx = Program.Key.LicensedUsers600;
			if( Program.Key.SubscribedUsers != 0 )
				return MakeSubscriptionLicenseDescription();
			else if( userCount6xx > 0 )
				return string.Format( Program.Text.NumUsers, userCount6xx );
			else if( userCount6xx < 0 )
				return string.Format( Program.Text.EvaluationLicense, -userCount6xx );
			else
			{
				int userCount5xx = Program.Key.LicensedUsers500;
				if( userCount5xx > 0 )
				{
					return string.Format( Program.Text.Msg5xxLicense, userCount5xx );
				}
				else if( userCount5xx < 0 )
				{
					return string.Format( Program.Text.EvaluationLicense, -userCount5xx );
				}
				else
				{
					int userCount4xx = Program.Key.LicensedUsers400;
					if( userCount4xx > 0 )
					{
						return string.Format( Program.Text.Msg4xxLicense, userCount4xx );
					}
					else if( userCount4xx < 0 )
					{
						return string.Format( Program.Text.EvaluationLicense, -userCount4xx );
					}
					else
					{
						return Program.Text.NotRegistered;
					}
				}
			}
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private string MakeSubscriptionLicenseDescription()
		{
			// A subscribed count of exactly 100000 is shown as Unlimited; any other count is shown
			// as is, with the end date in short date form.
			if( Program.Key.SubscribedUsers == 100000 )
				return string.Format( Program.Text.SubscriptionLicenseDescription,
										"Unlimited", Program.Key.SubscriptionEndDate.ToShortDateString() );
			else
				return string.Format( Program.Text.SubscriptionLicenseDescription, Program.Key.SubscribedUsers,
										Program.Key.SubscriptionEndDate.ToShortDateString() );
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void LoadLicenseTextFile()
		{
			StreamReader reader = null;
			try
			{
				// Any failure, such as a missing file, is reported in a message box and leaves the
				// box with its designer text.
				reader = File.OpenText( Application.StartupPath + @"\License.txt" );
				txtLicenseAgreement.Text = reader.ReadToEnd();
			}
			catch( Exception ex )
			{
				UIMessageBox.Show( string.Format( Program.Text.MsgLicenseFileCantBeOpened, ex.Message ),
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				// Close runs in finally so the reader is released even if reading throws; the
				// reader stays null if opening failed.
				if( reader != null )
				{
					reader.Close();
				}
			}
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		#region Windows Designer Generated Code
		private void InitializeComponent()
		{
			this.lblOrganizationName = new System.Windows.Forms.Label();
			this.lblRegistrationNumber = new System.Windows.Forms.Label();
			this.lblLicenseDescription = new System.Windows.Forms.Label();
			this.lblLicenseCode = new System.Windows.Forms.Label();
			this.txtCompanyName = new System.Windows.Forms.TextBox();
			this.txtLicenseDescription = new System.Windows.Forms.TextBox();
			this.lblUpgradeMessage = new System.Windows.Forms.Label();
			this.txtLicenseAgreement = new System.Windows.Forms.TextBox();
			this.chkDontShow = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOrderPrtracker = new System.Windows.Forms.Button();
			this.buttonWWW = new System.Windows.Forms.Button();
			this.lblCopyRight = new System.Windows.Forms.Label();
			this.txtRegistrationNumber = new System.Windows.Forms.TextBox();
			this.txtLicenseCode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblOrganizationName
			// 
			this.lblOrganizationName.AutoSize = true;
			this.lblOrganizationName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblOrganizationName.Location = new System.Drawing.Point(33, 27);
			this.lblOrganizationName.Name = "lblOrganizationName";
			this.lblOrganizationName.Size = new System.Drawing.Size(104, 13);
			this.lblOrganizationName.TabIndex = 0;
			this.lblOrganizationName.Text = "#Organization &Name";
			this.lblOrganizationName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblRegistrationNumber
			// 
			this.lblRegistrationNumber.AutoSize = true;
			this.lblRegistrationNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblRegistrationNumber.Location = new System.Drawing.Point(28, 59);
			this.lblRegistrationNumber.Name = "lblRegistrationNumber";
			this.lblRegistrationNumber.Size = new System.Drawing.Size(110, 13);
			this.lblRegistrationNumber.TabIndex = 2;
			this.lblRegistrationNumber.Text = "#&Registration Number";
			this.lblRegistrationNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLicenseDescription
			// 
			this.lblLicenseDescription.AutoSize = true;
			this.lblLicenseDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLicenseDescription.Location = new System.Drawing.Point(16, 91);
			this.lblLicenseDescription.Name = "lblLicenseDescription";
			this.lblLicenseDescription.Size = new System.Drawing.Size(122, 13);
			this.lblLicenseDescription.TabIndex = 6;
			this.lblLicenseDescription.Text = "#License Description";
			this.lblLicenseDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLicenseCode
			// 
			this.lblLicenseCode.AutoSize = true;
			this.lblLicenseCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLicenseCode.Location = new System.Drawing.Point(257, 59);
			this.lblLicenseCode.Name = "lblLicenseCode";
			this.lblLicenseCode.Size = new System.Drawing.Size(107, 13);
			this.lblLicenseCode.TabIndex = 4;
			this.lblLicenseCode.Text = "#&License Code";
			this.lblLicenseCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtCompanyName
			// 
			this.txtCompanyName.Location = new System.Drawing.Point(140, 24);
			this.txtCompanyName.Name = "txtCompanyName";
			this.txtCompanyName.Size = new System.Drawing.Size(324, 20);
			this.txtCompanyName.TabIndex = 1;
			// 
			// txtLicenseDescription
			// 
			this.txtLicenseDescription.Location = new System.Drawing.Point(140, 88);
			this.txtLicenseDescription.Name = "txtLicenseDescription";
			this.txtLicenseDescription.ReadOnly = true;
			this.txtLicenseDescription.Size = new System.Drawing.Size(324, 20);
			this.txtLicenseDescription.TabIndex = 7;
			// 
			// lblUpgradeMessage
			// 
			this.lblUpgradeMessage.AutoSize = true;
			this.lblUpgradeMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblUpgradeMessage.Location = new System.Drawing.Point(24, 128);
			this.lblUpgradeMessage.Name = "lblUpgradeMessage";
			this.lblUpgradeMessage.Size = new System.Drawing.Size(104, 13);
			this.lblUpgradeMessage.TabIndex = 8;
			this.lblUpgradeMessage.Text = "#(upgrade message)";
			// 
			// txtLicenseAgreement
			// 
			this.txtLicenseAgreement.Location = new System.Drawing.Point(24, 152);
			this.txtLicenseAgreement.Multiline = true;
			this.txtLicenseAgreement.Name = "txtLicenseAgreement";
			this.txtLicenseAgreement.ReadOnly = true;
			this.txtLicenseAgreement.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLicenseAgreement.Size = new System.Drawing.Size(440, 168);
			this.txtLicenseAgreement.TabIndex = 9;
			this.txtLicenseAgreement.Text = "txtLicenseAgreement";
			// 
			// chkDontShow
			// 
			this.chkDontShow.AutoSize = true;
			this.chkDontShow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkDontShow.Location = new System.Drawing.Point(24, 328);
			this.chkDontShow.Name = "chkDontShow";
			this.chkDontShow.Size = new System.Drawing.Size(183, 17);
			this.chkDontShow.TabIndex = 11;
			this.chkDontShow.Text = "#&Don\'t show this dialog at startup";
			// 
			// buttonOK
			// 
			this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonOK.Location = new System.Drawing.Point(24, 352);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "#OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCancel.Location = new System.Drawing.Point(120, 352);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "#Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOrderPrtracker
			// 
			this.buttonOrderPrtracker.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonOrderPrtracker.Location = new System.Drawing.Point(216, 352);
			this.buttonOrderPrtracker.Name = "buttonOrderPrtracker";
			this.buttonOrderPrtracker.Size = new System.Drawing.Size(112, 23);
			this.buttonOrderPrtracker.TabIndex = 14;
			this.buttonOrderPrtracker.Text = "#&Order PR-Tracker";
			this.buttonOrderPrtracker.Click += new System.EventHandler(this.buttonOrderPrtracker_Click);
			// 
			// buttonWWW
			// 
			this.buttonWWW.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonWWW.Location = new System.Drawing.Point(344, 352);
			this.buttonWWW.Name = "buttonWWW";
			this.buttonWWW.Size = new System.Drawing.Size(120, 23);
			this.buttonWWW.TabIndex = 15;
			this.buttonWWW.Text = "#&www.product-site.example";
			this.buttonWWW.Click += new System.EventHandler(this.buttonWWW_Click);
			// 
			// lblCopyRight
			// 
			this.lblCopyRight.AutoSize = true;
			this.lblCopyRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblCopyRight.Location = new System.Drawing.Point(80, 392);
			this.lblCopyRight.Name = "lblCopyRight";
			this.lblCopyRight.Size = new System.Drawing.Size(313, 13);
			this.lblCopyRight.TabIndex = 16;
			this.lblCopyRight.Text = "#(C) Copyright, 1994-2008 Seldalix Company. All rights reserved.";
			// 
			// txtRegistrationNumber
			// 
			this.txtRegistrationNumber.Location = new System.Drawing.Point(140, 56);
			this.txtRegistrationNumber.Name = "txtRegistrationNumber";
			this.txtRegistrationNumber.Size = new System.Drawing.Size(96, 20);
			this.txtRegistrationNumber.TabIndex = 3;
			// 
			// txtLicenseCode
			// 
			this.txtLicenseCode.Location = new System.Drawing.Point(367, 56);
			this.txtLicenseCode.Name = "txtLicenseCode";
			this.txtLicenseCode.Size = new System.Drawing.Size(97, 20);
			this.txtLicenseCode.TabIndex = 5;
			this.txtLicenseCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLicenseCode_KeyUp);
			// 
			// frmLicenseSetup
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(490, 415);
			this.ControlBox = false;
			this.Controls.Add(this.txtLicenseCode);
			this.Controls.Add(this.txtRegistrationNumber);
			this.Controls.Add(this.lblCopyRight);
			this.Controls.Add(this.lblUpgradeMessage);
			this.Controls.Add(this.lblLicenseCode);
			this.Controls.Add(this.lblLicenseDescription);
			this.Controls.Add(this.lblRegistrationNumber);
			this.Controls.Add(this.lblOrganizationName);
			this.Controls.Add(this.buttonWWW);
			this.Controls.Add(this.buttonOrderPrtracker);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.chkDontShow);
			this.Controls.Add(this.txtLicenseAgreement);
			this.Controls.Add(this.txtLicenseDescription);
			this.Controls.Add(this.txtCompanyName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLicenseSetup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#License Setup";
			this.Activated += new System.EventHandler(this.frmLicenseSetup_Activated);
			this.Load += new System.EventHandler(this.frmLicenseSetup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent( "buttonOK_Click" );

			// Values are normalized in place, so the text that is checked, stored in the key and
			// shown afterwards is the trimmed, upper-cased form.
			txtCompanyName.Text = txtCompanyName.Text.Trim();
			txtRegistrationNumber.Text = txtRegistrationNumber.Text.Trim();
			txtLicenseCode.Text = txtLicenseCode.Text.Trim().ToUpper();

			DialogResult dret;
			// Confirmation is asked only when the name is still editable and a registration number
			// was entered. A blank name or a No answer returns early, which keeps the dialog open
			// without saving.
			if( !txtCompanyName.ReadOnly && txtRegistrationNumber.Text != "" )
			{
				if( txtCompanyName.Text == "" )
				{
					UIMessageBox.Show( Program.Text.OrganizationNameBlank, Program.Text.InputError,
											MessageBoxButtons.OK, MessageBoxIcon.Warning );
					txtCompanyName.Focus();
					return;
				}

				dret = UIMessageBox.Show( string.Format( Program.Text.MsgConfirmOrganizationName,
							txtCompanyName.Text ), Program.Text.ConfirmOraganizationName, 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if( dret == DialogResult.No )
					return;
			}

			int userCount1, userCount6xx, userCount5xx, userCount4xx;
			DateTime endDate;
			// Only the first matching branch runs: a non-empty Pirate value, then subscription,
			// 6xx, 5xx and 4xx counts, then an unrecognized number, then an emptied license.
			ComputeUserCounts( out userCount1, out endDate, out userCount6xx, out userCount5xx, out userCount4xx );

			// While Pirate is set, every code is refused, however it decodes.
			if( Program.Key.Pirate != "" )
			{
				UIMessageBox.Show( Program.Text.MsgInvalidLicense, Program.Text.InvalidLicense,
									MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else if( userCount1 != 0 )
			{
				// Re-entering the same subscription count and end date writes nothing. The
				// violation count is reset only when the user count grows.
				if( userCount1 != Program.Key.SubscribedUsers || endDate != Program.Key.SubscriptionEndDate )
				{
					if( userCount1 > Program.Key.SubscribedUsers )
						Program.Key.ResetViolationCount( "LICENSE-SECRET-PLACEHOLDER" );

					// Captured before the new code is stored, so the decoded end date can be
					// compared with the one the key held.
					DateTime oldDate = Program.Key.SubscriptionEndDate;
					RemoveDemoUserNames();

					Program.Key.CompanyName = txtCompanyName.Text;
					Program.Key.RegistrationNumber = txtRegistrationNumber.Text;
					Program.Key.LicenseCode = txtLicenseCode.Text;
					Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );

					txtLicenseDescription.Text = MakeLicenseDescription();

					// A changed end date is reported as a new subscription period; otherwise the
					// user count is reported, with 100000 shown as the Unlimited text.
					if( endDate != oldDate )
					{
						UIMessageBox.Show( string.Format( Program.Text.MsgNewSubscriptionLicenseAccept,
								endDate.ToShortDateString() ), Program.Text.NewLicenseAccept,
								MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
					{
						string numUsers = userCount1.ToString();
						if( userCount1 == 100000 )
							numUsers = Program.Text.Unlimited;

						UIMessageBox.Show( string.Format( Program.Text.MsgNewLicenseAccept,
								numUsers ), Program.Text.NewLicenseAccept,
								MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
				}
			}
			else if( userCount6xx != 0 )
			{
				// An unchanged count does nothing. A larger positive count resets violations, and
				// any positive count removes the demo users. A negative evaluation count is still
				// stored and is reported by its magnitude, e.g. -30 shows 30.
				if( userCount6xx != Program.Key.LicensedUsers600 )
				{
					if( userCount6xx > Program.Key.LicensedUsers600 && userCount6xx > 0 )
						Program.Key.ResetViolationCount( "LICENSE-SECRET-PLACEHOLDER" );

					Program.Key.CompanyName = txtCompanyName.Text;
					Program.Key.RegistrationNumber = txtRegistrationNumber.Text;
					Program.Key.LicenseCode = txtLicenseCode.Text;

					if( userCount6xx > 0 )
						RemoveDemoUserNames();
					Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );

					txtLicenseDescription.Text = MakeLicenseDescription();

					if( userCount6xx > 0 )
					{
						UIMessageBox.Show( string.Format( Program.Text.MsgNewLicenseAccept,
								userCount6xx ), Program.Text.NewLicenseAccept,
								MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
					{
						UIMessageBox.Show( string.Format( Program.Text.MsgEvaluationLicense,
								-userCount6xx ), Program.Text.EvaluationLicense,
								MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
				}
			}
			else if( userCount5xx != 0 )
			{
				// A 5xx code always gets a warning. It is stored only when the key holds no
				// license at the 6xx, 5xx or 4xx level.
				UIMessageBox.Show( Program.Text.Msg5xxLicense, Program.Text.InvalidLicense,
									MessageBoxButtons.OK, MessageBoxIcon.Warning );
				if( Program.Key.LicensedUsers600 == 0 && 
					Program.Key.LicensedUsers500 == 0 && Program.Key.LicensedUsers400 == 0 )
				{
					Program.Key.CompanyName = txtCompanyName.Text;
					Program.Key.RegistrationNumber = txtRegistrationNumber.Text;
					Program.Key.LicenseCode = txtLicenseCode.Text;
					txtLicenseDescription.Text = MakeLicenseDescription();
					Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );
				}
			}
			else if( userCount4xx != 0 )
			{
				// Same rule as the 5xx branch, for 4xx codes.
				UIMessageBox.Show( Program.Text.Msg4xxLicense, Program.Text.InvalidLicense,
									MessageBoxButtons.OK, MessageBoxIcon.Warning );
				if( Program.Key.LicensedUsers600 == 0 && 
					Program.Key.LicensedUsers500 == 0 && Program.Key.LicensedUsers400 == 0 )
				{
					Program.Key.CompanyName = txtCompanyName.Text;
					Program.Key.RegistrationNumber = txtRegistrationNumber.Text;
					Program.Key.LicenseCode = txtLicenseCode.Text;
					txtLicenseDescription.Text = MakeLicenseDescription();
					Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );
				}
			}
			else if( txtRegistrationNumber.Text != "" )
			{
				// A registration number that decodes to no license counts toward marking the key
				// as pirated.
				UIMessageBox.Show( Program.Text.MsgInvalidLicense, Program.Text.InvalidLicense,
									MessageBoxButtons.OK, MessageBoxIcon.Warning );
				CountInvalidLicense();
			}
			else if( userCount6xx == 0 )
			{
				// An empty registration number changes the key only after Ctrl+Alt+D, which writes
				// the blank fields to the key file.
				if( m_ClearLicense )
				{
					Program.Key.CompanyName = txtCompanyName.Text;
					Program.Key.RegistrationNumber = txtRegistrationNumber.Text;
					Program.Key.LicenseCode = txtLicenseCode.Text;
					txtLicenseDescription.Text = MakeLicenseDescription();
					Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );
				}
			}

			// Every path that reaches here, rejected codes included, stores the checkbox state and
			// closes with OK; only the earlier returns keep the dialog open.
			Program.Settings.ShowLicenseSetup = chkDontShow.Checked ? "no" : "yes";
			DialogResult = DialogResult.OK;
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void ComputeUserCounts( out int userCount1, out DateTime endDate, out int userCount6xx,
										out int userCount5xx, out int userCount4xx )
		{
			// The outputs start at zero and endDate at today. If a key call throws
			// PrtrackerException, the remaining calls are skipped and their counts stay zero.
			userCount1 = userCount6xx = userCount5xx = userCount4xx = 0;
			endDate = DateTime.Today;
			// A code the key refuses to compute counts for no users.
			try
			{
				Key.ComputeSubscriptionValues( txtRegistrationNumber.Text, txtLicenseCode.Text,
											   "LICENSE-SECRET-PLACEHOLDER", out userCount1, out endDate );
				userCount6xx = Key.ComputeLicensedUserCount( 6, txtRegistrationNumber.Text,
														txtLicenseCode.Text, "LICENSE-SECRET-PLACEHOLDER" );
				userCount5xx = Key.ComputeLicensedUserCount( 5, txtRegistrationNumber.Text,
														txtLicenseCode.Text, "LICENSE-SECRET-PLACEHOLDER" );
				userCount4xx = Key.ComputeLicensedUserCount( 4, txtRegistrationNumber.Text,
														txtLicenseCode.Text, "LICENSE-SECRET-PLACEHOLDER" );
			}
			catch( PrtrackerException )
			{
			}
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private static void CountInvalidLicense()
		{
			// Post-increment compares the old value. Calls one to four see 0 to 3 and do nothing;
			// the fifth sees 4, records the current user as Pirate and saves the key, and so does
			// every later call.
			if( m_InvalidLicenseCount++ > 3 )
			{
				Program.Key.Pirate = Program.Settings.User;
				Program.Key.Save( Program.DatabaseFolder + @"\prtracker.key" );
			}
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent( "buttonCancel_Click" );

			// Setting DialogResult closes the modal form and returns Cancel to the caller.
			DialogResult = DialogResult.Cancel;
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void buttonOrderPrtracker_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent( "buttonOrderPrtracker_Click" );

			Program.OrderPrtrackerOnline();
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void buttonWWW_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent( "buttonWWW_Click" );

			// Starts the browser by executable name with the site address as its argument, without
			// waiting for it.
			Process p = new Process();
			p.StartInfo.FileName = "iexplore";
			p.StartInfo.Arguments = "http://www.product-site.example";
			p.Start();
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void frmLicenseSetup_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEventTag( "frmLicenseSetup_Load" );

			// Fonts and Program.Text replace the '#'-prefixed placeholder text set by the
			// designer.
			Fonts.SetFonts( this );

			Text = Program.Text.LicenseSetup;
			lblOrganizationName.Text = Program.Text.OrganizationName;
			lblRegistrationNumber.Text = Program.Text.RegistrationNumber;
			lblLicenseCode.Text = Program.Text.LicenseCode;
			lblLicenseDescription.Text = Program.Text.LicenseDescription;
			chkDontShow.Text = Program.Text.DontShowDialogAtStartup;
			buttonOK.Text = Program.Text.OK;
			buttonCancel.Text = Program.Text.Cancel;
			buttonOrderPrtracker.Text = Program.Text.OrderPrtracker;
			buttonWWW.Text = Program.Text.WwwPrtrackerCom;
			lblCopyRight.Text = Program.Text.CopyRight;

			txtCompanyName.Text = Program.Key.CompanyName;
			txtRegistrationNumber.Text = Program.Key.RegistrationNumber;
			txtLicenseCode.Text = Program.Key.LicenseCode;

			// A stored code locks the name and registration fields and masks the code; Ctrl+Alt+D
			// unlocks them.
			if( Program.Key.LicenseCode != "" )
			{
				txtCompanyName.ReadOnly = true;
				txtRegistrationNumber.ReadOnly = true;
				txtLicenseCode.UseSystemPasswordChar = true;
				lblUpgradeMessage.Text = Program.Text.PurchaseLicenseUpgrade;
			}
			else
			{
				lblUpgradeMessage.Text = Program.Text.NotRegisteredMsg;
			}

			txtLicenseDescription.Text = MakeLicenseDescription();

			LoadLicenseTextFile();

			// Once the setting is "no", the box is hidden but still checked, so OK keeps "no" and
			// the dialog offers no way back.
			chkDontShow.Checked = ( Program.Settings.ShowLicenseSetup == "no" );
			if( chkDontShow.Checked )
				chkDontShow.Visible = false;
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void RemoveDemoUserNames()
		{
			// Deactivates five demo accounts by name; called when a licensed, non-evaluation count
			// is accepted.
			Program.Key.GetUser( "Mien Manager" ).IsActive = false;
			Program.Key.GetUser( "Tom Tester" ).IsActive = false;
			Program.Key.GetUser( "Tracy Tester" ).IsActive = false;
			Program.Key.GetUser( "Dave Developer" ).IsActive = false;
			Program.Key.GetUser( "Donna Developer" ).IsActive = false;
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void txtLicenseCode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// These keys work only while the code box has focus and both Ctrl and Alt are held.
			if( e.Alt && e.Control )
			{
				switch( e.KeyCode )
				{
				// Shows the recorded Pirate value and clears it in memory only; a later save, such
				// as accepting a license, writes the change.
				case Keys.F7:
					UIMessageBox.Show( string.Format( Program.Text.MsgAttemptToPirateLicense,
												Program.Key.Pirate ), "",
										MessageBoxButtons.OK, MessageBoxIcon.Information );
					Program.Key.Pirate = "";
					break;
				case Keys.D:
					// Clears and unlocks every field and sets m_ClearLicense, so a following OK
					// with no registration number stores the empty license.
					txtCompanyName.Text = "";
					txtCompanyName.ReadOnly = false;
					txtRegistrationNumber.Text = "";
					txtRegistrationNumber.ReadOnly = false;
					txtLicenseCode.Text = "";
					txtLicenseDescription.Text = "";
					txtCompanyName.Focus();
					m_ClearLicense = true;
					break;
				case Keys.L:
					// Restores the stored code, undoing edits typed into the box.
					txtLicenseCode.Text = Program.Key.LicenseCode;
					break;
				}
			}
		}

		//////////////////////////////////////////////////////
		//////////////////////////////////////////////////////
		private void frmLicenseSetup_Activated(object sender, System.EventArgs e)
		{
			// With a stored license the other fields are read-only, so focus goes straight to the
			// code box.
			if( Program.Key.LicenseCode != "" )
				txtLicenseCode.Focus();
		}
	}
}
