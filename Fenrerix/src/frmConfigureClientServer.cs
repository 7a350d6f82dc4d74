using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// First page of the setup wizard: will this computer be the PR-Tracker server or a client?
	/// </summary>
	internal class frmConfigureClientServer : SetupWizardPage
	{
		private RadioButton optServer = new RadioButton();
		private RadioButton optClient = new RadioButton();

		public frmConfigureClientServer()
		{
			lblInfo.Text = Program.Text.ClientServerInfo;
			optServer.Text = Program.Text.ThePrtrackerServer;
			optClient.Text = Program.Text.APrtrackerClient;
			optServer.Location = new Point(30, 185);
			optClient.Location = new Point(30, 215);
			optServer.AutoSize = optClient.AutoSize = true;
			optServer.Checked = true;
			Controls.Add(optServer);
			Controls.Add(optClient);
			buttonBack.Enabled = false;
		}

		public bool IsServer
		{
			get { return optServer.Checked; }
		}
	}
}
