/*
 * Asks for a report number; OK has no fixed result, so the dialog stays open until buttonOK_Click
 * accepts the entry, and PrNumber is nonzero only then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Asks for a problem report number; OK only with a positive whole number in PrNumber.
	/// </summary>
	internal class GotoProblemForm : PrtrackerDialog
	{
		private TextBox txtNumber = new TextBox();
		private int m_PrNumber = 0;

		public GotoProblemForm()
		{
			AddEntry(Program.Text.Number, txtNumber, 15, 15, 90, 100);
			AddButton(Program.Text.OK, 35, 50, DialogResult.None, new EventHandler(buttonOK_Click));
			AddButton(Program.Text.Cancel, 120, 50, DialogResult.Cancel, null);
			ClientSize = new Size(215, 85);
			Text = Program.Text.GotoProblemReport;
		}

		public int PrNumber
		{
			get { return m_PrNumber; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Trimmed before parsing: " 42 " gives 42, while "0", "-3" or "abc" are refused.
			if (int.TryParse(txtNumber.Text.Trim(), out m_PrNumber) && m_PrNumber > 0)
			{
				DialogResult = DialogResult.OK;
				return;
			}
			// A parsed "-3" would stay in the field, so it is reset to keep PrNumber 0 after a
			// refusal.
			m_PrNumber = 0;
			UIMessageBox.Show(string.Format(Program.Text.MsgInvalidPRNumber, txtNumber.Text), Program.Text.GotoProblemReport,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			txtNumber.Focus();
		}
	}
}
