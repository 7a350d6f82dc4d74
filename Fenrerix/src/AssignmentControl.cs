/*
 * Editable combo box that adds any assigned text to its item list; setting ReadOnly lays a
 * TransparentPanel of the same bounds over it in the parent, swaps its colours and takes it out of
 * the tab order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fenrerix {
	public class AssignmentControl : ComboBox {
		private TransparentPanel m_ReadOnlyPanel;
		private bool m_ReadOnly;
		public AssignmentControl()
			: base() {
			DropDownStyle = ComboBoxStyle.DropDown;
		}

		#region Properties
		public override string Text {
			get {
				return base.Text;
			}
			set {
				// Contains keeps the list free of duplicates, so assigning the same text twice
				// adds only one item.
				if (!Items.Contains(value))
					Items.Add(value);
				base.Text = value;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnly {
			get {
				return m_ReadOnly;
			}
			set {
				m_ReadOnly = value;
				// The overlay is built once, on the first set, from the location and size at that
				// moment; the parent must be a Panel for the cast to succeed.
				if (m_ReadOnlyPanel == null) {
					m_ReadOnlyPanel = new TransparentPanel();
					m_ReadOnlyPanel.Location = Location;
					m_ReadOnlyPanel.Size = Size;
					((Panel)Parent).Controls.Add(m_ReadOnlyPanel);
				}
				if (value) {
					m_ReadOnlyPanel.BringToFront();
					BackColor = Program.ReadOnlyBackColor;
					ForeColor = Program.ReadOnlyForeColor;
                    TabStop = false;
                    SelectionLength = 0;
				} else {
					m_ReadOnlyPanel.SendToBack();
					BackColor = SystemColors.Window;
					ForeColor = SystemColors.WindowText;
					TabStop = true;
                    SelectionLength = 0;
				}
			}
		}
		#endregion Properties
	}
}
