/*
 * Dialog asking which of three connection methods to set up: shared folder, network channel or web
 * service. Its texts come from Program.Text, three read-only properties expose the check boxes,
 * Next closes with OK only when at least one is ticked, and Exit closes with Cancel.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix {
	internal partial class frmHowToConnect : Form {
		public frmHowToConnect() {
			InitializeComponent();
            this.Text = Program.Text.ConfigurePrtrackerServer;
            this.buttonExit.Text = Program.Text.Exit;
            this.buttonNext.Text = Program.Text.Next;
            this.buttonHelp.Text = Program.Text.HelpWAmp;
            this.lblChooseConnectionOptions.Text = Program.Text.ChooseConnectionOptions;
            this.lblSharedFolder.Text = Program.Text.ConnectThroughSharedFolder;
            this.lblNetworkClient.Text = Program.Text.ConnectThroughNetworkChannel;
            this.lblWebClient.Text = Program.Text.ConnectThroughWebService;
        }


		public bool ConnectThroughSharedFolder {
			get {
				return chkSharedFolder.Checked;
			}
		}

		public bool ConnectThroughNetworkChannel {
			get {
				return chkNetworkClient.Checked;
			}
		}

		public bool ConnectThroughWebServce {
			get {
				return chkWebClient.Checked;
			}
		}

		private void buttonNext_Click(object sender, EventArgs e) {
			ExManager.AddEvent("buttonNext_Click");
			// With none ticked a warning is shown and DialogResult stays unset, so the dialog
			// remains open for another choice.
			if (!chkNetworkClient.Checked & !chkSharedFolder.Checked & !chkWebClient.Checked) {
                UIMessageBox.Show(Program.Text.MsgSelectConnectionOption, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} else
				this.DialogResult = DialogResult.OK;
		}

		private void buttonExit_Click(object sender, EventArgs e) {
			ExManager.AddEvent("buttonExit_Click");
			this.DialogResult = DialogResult.Cancel;
		}

		private void buttonHelp_Click(object sender, EventArgs e) {
			ExManager.AddEvent("buttonNext_Help");
			// Opens the InstallationTopologies.html topic inside Prtracker.chm, with this form as
			// the parent of the help window.
			Help.ShowHelp(this, "Prtracker.chm", HelpNavigator.Topic, "InstallationTopologies.html");
		}
	}
}
