/*
 * Collects a report name and an existing .rpx path. On OK it copies the layout into
 * Program.DatabaseFolder under the report's file name, uploads it when running as a client, and
 * appends a new ReportSettings to the ReportConfiguration the caller assigned. Browse only fills
 * in the entries.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Adds a report layout (.rpx) to the report list: the file is copied into the database folder
	/// under the report's name and a custom report of that name is added to ReportConfiguration.
	/// </summary>
	internal class frmAddReport : PrtrackerDialog
	{
		private TextBox txtReportName = new TextBox();
		private TextBox txtLayoutFile = new TextBox();
		private ReportConfiguration m_ReportConfiguration;

		public frmAddReport()
		{
			AddEntry(Program.Text.Reports.Replace("&", ""), txtReportName, 10, 10, 80, 300);
			AddEntry(Program.Text.FileWAmp.Replace("&", ""), txtLayoutFile, 10, 40, 80, 300);
			// OK is added before Browse, so OK, not Browse, becomes the button that answers Enter.
			AddButton(Program.Text.OK, 220, 110, DialogResult.None, new EventHandler(buttonOK_Click));
			AddButton(Program.Text.BrowseWDot, 305, 70, DialogResult.None, new EventHandler(buttonBrowse_Click));
			AddButton(Program.Text.Cancel, 305, 110, DialogResult.Cancel, null);
			ClientSize = new Size(395, 145);
			Text = Program.Text.AddReport;
		}

		/// <summary>
		/// Must be set before OK is pressed, since OK adds the new report to its ReportList.
		/// </summary>
		public ReportConfiguration ReportConfiguration
		{
			get { return m_ReportConfiguration; }
			set { m_ReportConfiguration = value; }
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "ActiveReports (*.rpx)|*.rpx";
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
				txtLayoutFile.Text = dialog.FileName;
				// A name already typed is kept; otherwise a file like C:\Layouts\Weekly.rpx names
				// the report Weekly.
				if (txtReportName.Text.Trim() == "")
					txtReportName.Text = Path.GetFileNameWithoutExtension(dialog.FileName);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonOK_Click");
			string reportName = txtReportName.Text.Trim();
			if (reportName == "" || !File.Exists(txtLayoutFile.Text.Trim()))
			{
				UIMessageBox.Show(Program.Text.IncompleteInput, Program.Text.AddReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ReportSettings reportSettings = new ReportSettings();
			reportSettings.ReportName = reportName;
			// An existing file of that name is overwritten, and the list changes only after the
			// copy and the upload return.
			File.Copy(txtLayoutFile.Text.Trim(), Program.DatabaseFolder + @"\" + reportSettings.ReportFilename, true);
			if (Program.IsClient())
				CacheManager.UploadFile(reportSettings.ReportFilename);
			m_ReportConfiguration.ReportList.Add(reportSettings);
			DialogResult = DialogResult.OK;
		}
	}
}
