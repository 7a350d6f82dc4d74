using System;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Last page of the setup wizard: the PR-Tracker user name of the person using this computer.
	/// </summary>
	internal class frmConfigureUsername : SetupWizardPage
	{
		private TextBox txtUsername = new TextBox();

		public frmConfigureUsername()
		{
			Text = Program.Text.PrtrackerUsername;
			lblInfo.Text = Program.Text.UsernameInfo;
			AddEntry(Program.Text.Username, txtUsername, 20, 185, 20, 360);
			txtUsername.Text = Environment.UserName;
		}

		public string Username
		{
			get { return txtUsername.Text.Trim(); }
		}

		protected override string Verify()
		{
			return Username == "" ? Program.Text.UserNameBlank : null;
		}
	}
}
