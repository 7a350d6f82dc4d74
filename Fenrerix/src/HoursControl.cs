/*
 * Right-aligned text box holding an hours value, with a read-only mode that uses the same colours
 * and tab handling as AssignmentControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix {
	public class HoursControl : TextBox {
		public HoursControl()
			: base() {
			TextAlign = HorizontalAlignment.Right;
		}

		[Browsable(false)]
		public float Hours {
			get {
				// Blank or whitespace text reads as 0; any other text goes through float.Parse.
				if (Text.Trim() == "")
					return 0;
				else
					return float.Parse(Text);
			}
			set {
				// Zero or less shows a blank box that reads back as 0; 3 shows "3.0".
				if (value <= 0)
					Text = "";
				else
					Text = String.Format("{0:F1}", value);
			}
		}

		public new bool ReadOnly {
			get {
				return base.ReadOnly;
			}
			set {
				base.ReadOnly = value;
				if (value) {
					BackColor = Program.ReadOnlyBackColor;
					ForeColor = Program.ReadOnlyForeColor;
					TabStop = false;
				} else {
					BackColor = SystemColors.Window;
					ForeColor = SystemColors.WindowText;
					TabStop = true;
				}
			}
		}
	}
}
