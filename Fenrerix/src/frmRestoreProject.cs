/*
 * Lists the key's deleted projects by Name. Restore checks that the selected item's folder still
 * holds ProjectConfiguration.xml, then restores it in the key and saves the key. ProjectName stays
 * empty unless a restore went through.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Lists the deleted projects of the key; Restore puts the selected one back in the project
	/// list, if its folder still holds its configuration, and closes with OK and its ProjectName.
	/// </summary>
	internal class frmRestoreProject : PrtrackerDialog
	{
		private ListBox lstProjects = new ListBox();
		private string m_ProjectName = "";

		public frmRestoreProject()
		{
			lstProjects.Location = new Point(10, 10);
			lstProjects.Size = new Size(300, 200);
			lstProjects.DisplayMember = "Name";
			foreach (ProjectItem projectItem in Program.Key.DeletedProjectList)
				lstProjects.Items.Add(projectItem);
			Controls.Add(lstProjects);
			AddButton(Program.Text.Restore.Replace("...", ""), 150, 220, DialogResult.None, new EventHandler(buttonRestore_Click));
			AddButton(Program.Text.Cancel, 235, 220, DialogResult.Cancel, null);
			ClientSize = new Size(320, 255);
			Text = Program.Text.RestoreProject;
		}

		public string ProjectName
		{
			get { return m_ProjectName; }
		}

		private void buttonRestore_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonRestore_Click");
			ProjectItem projectItem = (ProjectItem)lstProjects.SelectedItem;
			// Restore with nothing selected does nothing and leaves the dialog open.
			if (projectItem == null) return;
			string configurationFile = string.Format(@"{0}\{1}\ProjectConfiguration.xml", Program.DatabaseFolder, projectItem.Folder);
			// UpdateDBFile gets the path relative to the database folder and runs before the
			// existence test, which uses the full path built above.
			CacheManager.UpdateDBFile(projectItem.Folder + @"\ProjectConfiguration.xml");
			if (!File.Exists(configurationFile))
			{
				UIMessageBox.Show(string.Format(Program.Text.MsgCantRestoreProject, configurationFile), Program.Text.CantRestoreProject,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The key is changed in memory first, then saved. ReplaceDBFile is given the key's
			// file name only after that save.
			Program.Key.RestoreProject(projectItem.Folder);
			Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
			CacheManager.ReplaceDBFile("prtracker.key");
			m_ProjectName = projectItem.Name;
			DialogResult = DialogResult.OK;
		}
	}
}
