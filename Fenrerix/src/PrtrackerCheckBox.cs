/*
 * Shows a check box in a read-only state: the first set of ReadOnly places a TransparentPanel with
 * the same bounds on the parent, then raises or lowers it and swaps background and tab stop.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	class PrtrackerCheckBox : CheckBox
	{
        #region Member Variables
        
        private TransparentPanel m_ReadOnlyPanel;
		private Color m_BackColor;
		private bool m_ReadOnly = false;
        #endregion
        #region Public Methods
        public PrtrackerCheckBox()
        {
            // Captures the starting background so clearing ReadOnly can restore it.
            m_BackColor = BackColor;
            CheckAlign = ContentAlignment.BottomLeft;
        }

       #endregion
       #region Public Properties

        [System.ComponentModel.Browsable(false)]
		public bool ReadOnly
		{
			get
			{
				return m_ReadOnly;
			}
			set
			{
				m_ReadOnly = value;
				// Parent must be non-null on the first set; the panel copies Location and Size
				// only then.
				if(m_ReadOnlyPanel == null)
				{
					m_ReadOnlyPanel = new TransparentPanel();
					m_ReadOnlyPanel.Location = Location;
					m_ReadOnlyPanel.Size = Size;
					Parent.Controls.Add(m_ReadOnlyPanel);
				}
				
				if(value)
				{
					m_ReadOnlyPanel.BringToFront();
					BackColor = Program.ReadOnlyBackColor;
					TabStop = false;
				}
				else
				{
					m_ReadOnlyPanel.SendToBack();
					BackColor = m_BackColor;
					TabStop = true;
				}

			}
		}
		#endregion
	}
}
