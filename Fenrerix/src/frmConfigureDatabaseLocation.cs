/*
 * Setup page that offers a default folder under the common application data folder and a Browse
 * button; Next passes only when the trimmed folder is not blank.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Setup wizard page for the server: the folder that will hold the database files.
	/// </summary>
	internal class frmConfigureDatabaseLocation : SetupWizardPage
	{
		private TextBox txtDatabaseFolder = new TextBox();

		public frmConfigureDatabaseLocation()
		{
			Text = Program.Text.DatabaseLocation;
			lblInfo.Text = Program.Text.DatabaseLocationInfo;
			// The entry starts at the label's x, so it sits below the label at y 203, level with
			// the Browse button at 202.
			AddEntry(Program.Text.PrtrackerDatabaseFolder, txtDatabaseFolder, 20, 185, 20, 360);
			txtDatabaseFolder.Text = Program.CommonAppDataFolder + @"\Database";
			AddButton(Program.Text.BrowseWDot, 390, 202, DialogResult.None, new EventHandler(buttonBrowse_Click));
		}

		public string DatabaseFolder
		{
			get { return txtDatabaseFolder.Text.Trim(); }
		}

		protected override string Verify()
		{
			return DatabaseFolder == "" ? Program.Text.DatabaseFolderIsBlank : null;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				// The folder browser opens at the folder currently entered.
				dialog.SelectedPath = DatabaseFolder;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					txtDatabaseFolder.Text = dialog.SelectedPath;
			}
		}
	}
}
