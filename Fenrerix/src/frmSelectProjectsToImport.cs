using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Lists the projects of an imported 5.x key; Import takes over the key's users and settings
	/// and imports each checked project, which DatabaseImporter adds to Program.Key.ProjectList.
	/// </summary>
	internal class frmSelectProjectsToImport : PrtrackerDialog
	{
		private CheckedListBox lstProjects = new CheckedListBox();
		private CheckBox chkSelectAll = new CheckBox();

		public frmSelectProjectsToImport()
		{
			lstProjects.Location = new Point(10, 10);
			lstProjects.Size = new Size(360, 200);
			lstProjects.CheckOnClick = true;
			chkSelectAll.Text = Program.Text.SelectAllProjects;
			chkSelectAll.AutoSize = true;
			chkSelectAll.Location = new Point(10, 220);
			chkSelectAll.CheckedChanged += delegate
			{
				for (int i = 0; i < lstProjects.Items.Count; i++)
					lstProjects.SetItemChecked(i, chkSelectAll.Checked);
			};
			Controls.AddRange(new Control[] { lstProjects, chkSelectAll });
			AddButton(Program.Text.Import, 210, 250, DialogResult.None, new EventHandler(buttonImport_Click));
			AddButton(Program.Text.Cancel, 295, 250, DialogResult.Cancel, null);
			ClientSize = new Size(380, 285);
			Text = Program.Text.SelectProjectsToImport;
		}

		/// <summary>
		/// Shows the key's projects; ProjectItem.ToString is not overridden, so the names are
		/// shown through DisplayMember.
		/// </summary>
		public void CopyProjectsToList(Key importedKeyData)
		{
			lstProjects.DisplayMember = "Name";
			foreach (ProjectItem projectItem in importedKeyData.ProjectList)
				lstProjects.Items.Add(projectItem);
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonImport_Click");
			try
			{
				Cursor = Cursors.WaitCursor;
				DatabaseImporter.Incorporate5xxKeyData();
				foreach (ProjectItem projectItem in lstProjects.CheckedItems)
				{
					// A folder already used by a project of this database is not imported again.
					if (Program.Key.ProjectFolderInUse(projectItem.Folder)) continue;
					Directory.CreateDirectory(Program.DatabaseFolder + @"\" + projectItem.Folder);
					DatabaseImporter.Import5xxProject(projectItem.Name, projectItem.Folder);
				}
				UIMessageBox.Show(Program.Text.ImportComplete, Program.Text.ImportDatabase, MessageBoxButtons.OK, MessageBoxIcon.Information);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ExManager.LogException(ex);
				UIMessageBox.Show(Program.Text.ImportFailed + "\r\n\r\n" + ex.Message, Program.Text.ImportError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
	}
}
