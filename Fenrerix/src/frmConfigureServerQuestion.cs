/*
 * Question dialog whose constructor replaces the designer placeholder texts with strings from
 * Program.Text; Next logs the click and closes with OK, and the caller then reads RemindMeLater.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix {
	internal partial class frmConfigureServerQuestion : Form {
		public frmConfigureServerQuestion() {
			InitializeComponent();
            this.Text = Program.Text.ConfigurePrtracker;
            lblConfigureServerInfo.Text = Program.Text.ConfigureServerInfo;
            lblRemindMeLater.Text = Program.Text.RunPrtrackerNow;
            OptionConfigureServerNow.Text = Program.Text.ConfigurePrtrackerServerNow;
            OptionNoOtherConnections.Text = Program.Text.NoOtherConnections;
            buttonNext.Text = Program.Text.Next;
		}

		private void buttonNext_Click(object sender, EventArgs e) {
			ExManager.AddEvent("buttonNext_Click");
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// True only for the remind-later option; choosing either of the other two options reads as
		/// false.
		/// </summary>
		public bool RemindMeLater {
			get {
				return OptionRemindMeLater.Checked;
			}
		}
	}

}
