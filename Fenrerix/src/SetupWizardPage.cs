using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// A page of the first-run setup wizard (SetupHelper.ConfigureClientServerOperation): an
	/// explanation, the page's own entries, and Back, Next and Cancel. Next closes with OK once
	/// the page's entries are valid, Back with Retry, Cancel with Cancel.
	/// </summary>
	internal class SetupWizardPage : PrtrackerDialog
	{
		protected Label lblInfo;
		protected Button buttonBack;

		public SetupWizardPage()
		{
			lblInfo = AddLabel("", 20, 20);
			lblInfo.AutoSize = false;
			lblInfo.Size = new Size(460, 150);
			AddButton(Program.Text.Next, 310, 280, DialogResult.None, new EventHandler(buttonNext_Click));
			buttonBack = AddButton(Program.Text.BackWAmp, 225, 280, DialogResult.Retry, null);
			AddButton(Program.Text.Cancel, 405, 280, DialogResult.Cancel, null);
			ClientSize = new Size(500, 320);
			StartPosition = FormStartPosition.CenterScreen;
			Text = Program.Text.ConfigurePrtracker;
		}

		/// <summary>
		/// Null when the entries are valid, else the message that says what is wrong.
		/// </summary>
		protected virtual string Verify()
		{
			return null;
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonNext_Click");
			string message = Verify();
			if (message == null)
				DialogResult = DialogResult.OK;
			else
				UIMessageBox.Show(message, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}
}
