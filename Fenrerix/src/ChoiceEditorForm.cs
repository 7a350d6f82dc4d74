using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Edits a list of choices, one a line. GetFinalChoices gives the non-blank lines, trimmed.
	/// </summary>
	internal class ChoiceEditorForm : PrtrackerDialog
	{
		private TextBox txtChoices = new TextBox();
		private List<string> m_Choices = new List<string>();

		public ChoiceEditorForm()
		{
			txtChoices.Multiline = true;
			txtChoices.AcceptsReturn = true;
			txtChoices.ScrollBars = ScrollBars.Vertical;
			txtChoices.Location = new Point(10, 10);
			txtChoices.Size = new Size(280, 220);
			Controls.Add(txtChoices);
			AddButton(Program.Text.OK, 130, 240, DialogResult.OK, null);
			AddButton(Program.Text.Cancel, 215, 240, DialogResult.Cancel, null);
			ClientSize = new Size(300, 275);
			Text = Program.Text.Choices;
		}

		public List<string> Choices
		{
			get { return m_Choices; }
			set
			{
				m_Choices = value;
				txtChoices.Lines = value.ToArray();
			}
		}

		public List<string> GetFinalChoices()
		{
			List<string> choices = new List<string>();
			foreach (string line in txtChoices.Lines)
			{
				if (line.Trim() != "")
					choices.Add(line.Trim());
			}
			return choices;
		}
	}

	/// <summary>
	/// The choice editor for numbered choice fields; a choice's number is its line number.
	/// </summary>
	internal class NumberedChoiceEditorForm : ChoiceEditorForm
	{
		public List<string> choices
		{
			get { return Choices; }
			set { Choices = value; }
		}
	}
}
