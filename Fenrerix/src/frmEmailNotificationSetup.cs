/*
 * Lets the user edit the mail settings object held by Program.Key. The constructor copies each
 * setting into a control and stacks the rows downward. OK parses both port fields, writes every
 * value back into that same settings object and saves the whole key to prtracker.key in the
 * database folder. Cancel closes with the settings untouched, because the edits live only in the
 * controls until OK succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Edits the key's mail settings that the e-mail notification service sends and reads with;
	/// OK saves the key, which the caller then hands to the server.
	/// </summary>
	internal class frmEmailNotificationSetup : PrtrackerDialog
	{
		private TextBox txtEmailHost = new TextBox();
		private TextBox txtPort = new TextBox();
		private TextBox txtSenderEmail = new TextBox();
		private TextBox txtEmailAccount = new TextBox();
		private TextBox txtEmailPassword = new TextBox();
		private CheckBox chkEnableSSL = new CheckBox();
		private CheckBox chkReadIncommingEmail = new CheckBox();
		private TextBox txtIncommingPort = new TextBox();
		/// <summary>
		/// Y position of the next row. AddRow adds 28 per row, so after the eight rows it is 234:
		/// the buttons sit at 244 and the client height is 279.
		/// </summary>
		private int m_Top = 10;

		public frmEmailNotificationSetup()
		{
			MailSettings settings = Program.Key.EmailNofificationSettings;
			txtEmailHost.Text = settings.EmailHost;
			txtPort.Text = settings.Port.ToString();
			txtSenderEmail.Text = settings.SenderEmail;
			txtEmailAccount.Text = settings.EmailAccount;
			txtEmailPassword.Text = settings.EmailPassword;
			txtEmailPassword.UseSystemPasswordChar = true;
			chkEnableSSL.Checked = settings.EnableSSL;
			chkReadIncommingEmail.Checked = settings.ReadIncommingEmail;
			txtIncommingPort.Text = settings.IncommingPort.ToString();
			AddRow(Program.Text.EmailHost, txtEmailHost);
			AddRow(Program.Text.PortNumber, txtPort);
			AddRow(Program.Text.EmailAddress, txtSenderEmail);
			AddRow(Program.Text.UsernameWAmpU, txtEmailAccount);
			AddRow(Program.Text.PasswordWAmp, txtEmailPassword);
			AddRow(Program.Text.RequiredSSLEnabled, chkEnableSSL);
			AddRow(Program.Text.Email + " POP3", chkReadIncommingEmail);
			AddRow(Program.Text.IncommingPort, txtIncommingPort);
			// OK uses DialogResult.None so a click does not close the dialog by itself; only the
			// handler closes it, and only after the ports parse.
			AddButton(Program.Text.OK, 220, m_Top + 10, DialogResult.None, new EventHandler(buttonOK_Click));
			AddButton(Program.Text.Cancel, 305, m_Top + 10, DialogResult.Cancel, null);
			ClientSize = new Size(395, m_Top + 45);
			Text = Program.Text.EmailNotificationSetup;
		}

		private void AddRow(string label, Control control)
		{
			AddEntry(label, control, 10, m_Top, 140, 240);
			m_Top += 28;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			int port, incommingPort;
			// Both ports must parse as int after trimming before anything is written; on failure
			// the dialog stays open and no setting changes.
			if (!int.TryParse(txtPort.Text.Trim(), out port) || !int.TryParse(txtIncommingPort.Text.Trim(), out incommingPort))
			{
				UIMessageBox.Show(Program.Text.MsgInvalidChannelNumber, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The controls write straight into the key's own settings object, so the new values
			// are in memory even before Save runs.
			MailSettings settings = Program.Key.EmailNofificationSettings;
			settings.EmailHost = txtEmailHost.Text.Trim();
			settings.Port = port;
			settings.SenderEmail = txtSenderEmail.Text.Trim();
			settings.EmailAccount = txtEmailAccount.Text.Trim();
			// The password is stored exactly as typed, without the trimming used for the other
			// text fields.
			settings.EmailPassword = txtEmailPassword.Text;
			settings.EnableSSL = chkEnableSSL.Checked;
			settings.ReadIncommingEmail = chkReadIncommingEmail.Checked;
			settings.IncommingPort = incommingPort;
			Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
			DialogResult = DialogResult.OK;
		}
	}
}
