using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// A fixed-size dialog whose labels, entries and buttons are placed in code. The first button
	/// that does not cancel answers Enter, the Cancel button answers Escape.
	/// </summary>
	internal class PrtrackerDialog : Form
	{
		public PrtrackerDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// A button that closes the dialog with the result, or, with DialogResult.None, runs its
		/// click handler, which closes the dialog when the entries are valid.
		/// </summary>
		protected Button AddButton(string text, int x, int y, DialogResult result, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new Point(x, y);
			button.DialogResult = result;
			if (click != null)
				button.Click += click;
			Controls.Add(button);
			if (result == DialogResult.Cancel)
				CancelButton = button;
			else if (AcceptButton == null)
				AcceptButton = button;
			return button;
		}

		protected Label AddLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = text;
			label.Location = new Point(x, y);
			Controls.Add(label);
			return label;
		}

		/// <summary>
		/// An entry with its label: on the same line when the entry starts right of the label,
		/// else just below it.
		/// </summary>
		protected T AddEntry<T>(string label, T control, int x, int y, int controlX, int width) where T : Control
		{
			AddLabel(label, x, y + 3);
			control.Location = controlX > x ? new Point(controlX, y) : new Point(controlX, y + 18);
			control.Width = width;
			Controls.Add(control);
			return control;
		}
	}
}
