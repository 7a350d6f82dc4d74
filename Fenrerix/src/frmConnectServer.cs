/*
 * Fills the database folder, user name and always-use flag from Program.Settings. On Connect it
 * checks the entries, writes them to Program.Settings in file-server mode and calls
 * Program.ConnectWithSettings. Settings are saved and the dialog closes with OK only when that
 * call reports success; otherwise the dialog stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// The connect dialog on the server computer: it opens the database folder directly
	/// (file-server mode) as the given user. OK once connected, Cancel to quit.
	/// </summary>
	internal class frmConnectServer : PrtrackerDialog
	{
		private TextBox txtDatabaseFolder = new TextBox();
		private TextBox txtUsername = new TextBox();
		private CheckBox chkAlwaysUseSameSettings = new CheckBox();

		public frmConnectServer()
		{
			// Both entries start at the label's x, so each sits below its label.
			AddEntry(Program.Text.DatabaseFolder, txtDatabaseFolder, 15, 15, 15, 365).Text = Program.Settings.DatabaseFolder;
			AddEntry(Program.Text.Username, txtUsername, 15, 60, 15, 365).Text = Program.Settings.User;
			chkAlwaysUseSameSettings.Text = Program.Text.AlwaysUseSettingsToConnect;
			chkAlwaysUseSameSettings.AutoSize = true;
			chkAlwaysUseSameSettings.Location = new Point(15, 110);
			chkAlwaysUseSameSettings.Checked = Program.Settings.AlwaysUseSameConnectionSettings;
			Controls.Add(chkAlwaysUseSameSettings);
			AddButton(Program.Text.ConnectWAmp, 220, 145, DialogResult.None, new EventHandler(buttonConnect_Click));
			AddButton(Program.Text.Cancel, 305, 145, DialogResult.Cancel, null);
			ClientSize = new Size(395, 180);
			StartPosition = FormStartPosition.CenterScreen;
			Text = Program.Text.ConnectPrtracker;
		}

		private void buttonConnect_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonConnect_Click");
			string databaseFolder = txtDatabaseFolder.Text.Trim();
			if (txtUsername.Text.Trim() == "")
			{
				UIMessageBox.Show(Program.Text.MsgMustEnterUserName, Program.Text.ConnectPrtracker, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtUsername.Focus();
				return;
			}
			// Reached only with a user name; the folder counts as a database folder only when it
			// holds prtracker.key, and a failure returns focus to it.
			if (!File.Exists(databaseFolder + "\\prtracker.key"))
			{
				UIMessageBox.Show(string.Format(Program.Text.MsgNoPrtrackerKey, databaseFolder), Program.Text.InvalidDatabaseFolder,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtDatabaseFolder.Focus();
				return;
			}
			// These values stay in Program.Settings even if the connection then fails, though they
			// are saved only after success.
			Program.Settings.User = txtUsername.Text.Trim();
			Program.Settings.DatabaseFolder = databaseFolder;
			Program.Settings.ConnectionMode = ConnectionMode.FileServer;
			try
			{
				Cursor = Cursors.WaitCursor;
				if (Program.ConnectWithSettings())
				{
					Program.Settings.AlwaysUseSameConnectionSettings = chkAlwaysUseSameSettings.Checked;
					Program.SaveSettings();
					DialogResult = DialogResult.OK;
				}
			}
			finally
			{
				// The default cursor comes back whether the connection succeeds, fails or throws.
				Cursor = Cursors.Default;
			}
		}
	}
}
