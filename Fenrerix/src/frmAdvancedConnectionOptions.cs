/*
 * Shows the current remoting protocol, channel number and object URI, and on OK writes all three
 * back to Program.Settings, but only when the channel number is valid; Cancel leaves the settings
 * untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Edits the remoting settings a network client connects with: protocol, channel number and
	/// object URI. OK stores them in Program.Settings.
	/// </summary>
	internal class frmAdvancedConnectionOptions : PrtrackerDialog
	{
		private ComboBox cmbProtocol = new ComboBox();
		private TextBox txtChannelNumber = new TextBox();
		private TextBox txtObjectURI = new TextBox();

		public frmAdvancedConnectionOptions()
		{
			cmbProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbProtocol.Items.AddRange(new object[] { "HTTP", "TCP" });
			// The stored protocol is matched in upper case, so "tcp" selects TCP; a value not in
			// the list leaves nothing selected.
			cmbProtocol.SelectedItem = Program.Settings.RemotingProtocol.ToUpper();
			AddEntry(Program.Text.RemotingProtocolWAmp, cmbProtocol, 15, 15, 130, 160);
			AddEntry(Program.Text.ChannelNumberWAmp, txtChannelNumber, 15, 45, 130, 160).Text = Program.Settings.ChannelNumber.ToString();
			AddEntry(Program.Text.ObjectURIWAmp, txtObjectURI, 15, 75, 130, 160).Text = Program.Settings.ObjectURI;
			AddButton(Program.Text.OK, 130, 115, DialogResult.None, new EventHandler(buttonOK_Click));
			AddButton(Program.Text.Cancel, 215, 115, DialogResult.Cancel, null);
			ClientSize = new Size(305, 150);
			Text = Program.Text.AdvancedConnectionOptions;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			int channelNumber;
			// Only a positive whole number passes: "8080" does, while "0", "-1" or "abc" keep the
			// dialog open with focus on the entry.
			if (!int.TryParse(txtChannelNumber.Text.Trim(), out channelNumber) || channelNumber <= 0)
			{
				UIMessageBox.Show(Program.Text.MsgInvalidChannelNumber, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtChannelNumber.Focus();
				return;
			}
			// With nothing selected, the protocol falls back to HTTP; the URI is stored trimmed
			// and may be empty.
			Program.Settings.RemotingProtocol = (string)cmbProtocol.SelectedItem ?? "HTTP";
			Program.Settings.ChannelNumber = channelNumber;
			Program.Settings.ObjectURI = txtObjectURI.Text.Trim();
			DialogResult = DialogResult.OK;
		}
	}
}
