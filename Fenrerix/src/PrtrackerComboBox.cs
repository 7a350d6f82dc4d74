/*
 * A combo box that imitates read-only mode. It lays a transparent panel over itself in its parent
 * panel and changes its colours, tab stop and drop-down style.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenrerix;
namespace Fenrerix
{
	public class PrtrackerComboBox : System.Windows.Forms.ComboBox
	{
		private TransparentPanel m_ReadOnlyPanel;
		private bool m_ReadOnly;
		private bool m_RestrictedChoice;

		public PrtrackerComboBox()
		{
			m_ReadOnly = false;
		}
		public bool RestrictedChoice
		{
			get 
			{
				return m_RestrictedChoice;
			}
			set
			{
				m_RestrictedChoice = value;
			}
		}
		[DefaultValue(false)]
		public bool ReadOnly
		{

			get
			{
				return m_ReadOnly;
			}
			set
			{
				m_ReadOnly = value;

				// The overlay is created on the first ReadOnly set and copies Location and Size at
				// that moment. The parent must then be a Panel, or the cast throws.
				if (m_ReadOnlyPanel == null)
				{

					m_ReadOnlyPanel = new TransparentPanel(); 

					m_ReadOnlyPanel.Location = Location;
					m_ReadOnlyPanel.Size = Size;


					((Panel)Parent).Controls.Add(m_ReadOnlyPanel);

				}
				if (value)
				{
					m_ReadOnlyPanel.BringToFront();


					// Restricted-choice boxes switch to DropDown while read-only and back to
					// DropDownList when editable, so the two settings change together.
					if (this.m_RestrictedChoice) this.DropDownStyle = ComboBoxStyle.DropDown;
					BackColor = Program.ReadOnlyBackColor;
					ForeColor = Program.ReadOnlyForeColor;
					TabStop=false;
					SelectionLength = 0;
				}

				else
				{
					m_ReadOnlyPanel.SendToBack();
					if (this.m_RestrictedChoice) this.DropDownStyle = ComboBoxStyle.DropDownList;
					BackColor = System.Drawing.SystemColors.Window;
					ForeColor = System.Drawing.SystemColors.WindowText;
					TabStop=true;
					SelectionLength = 0;

				}
			}

		}

	}
}
