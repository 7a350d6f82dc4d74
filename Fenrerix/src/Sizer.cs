using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// The grip shown at the right edge of the selected designer control; dragging it changes the
	/// control's width.
	/// </summary>
	public class Sizer : Control
	{
		private const int GripSize = 6;
		private DesignerControl m_DesignerControl;
		private bool m_Dragging = false;
		private int m_StartX;

		public Sizer()
		{
			Size = new Size(GripSize, GripSize);
			BackColor = SystemColors.Highlight;
			Cursor = Cursors.SizeWE;
		}

		public DesignerControl DesignerControl
		{
			get { return m_DesignerControl; }
			set
			{
				m_DesignerControl = value;
				SetLocation();
				BringToFront();
			}
		}

		/// <summary>
		/// Puts the grip on the middle of the control's right edge.
		/// </summary>
		public void SetLocation()
		{
			if (m_DesignerControl == null) return;
			Left = m_DesignerControl.Right - GripSize / 2;
			Top = m_DesignerControl.Top + (m_DesignerControl.Height - GripSize) / 2;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_Dragging = true;
			m_StartX = e.X;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!m_Dragging || m_DesignerControl == null) return;
			int width = m_DesignerControl.Width + e.X - m_StartX;
			if (width < GripSize) return;
			m_DesignerControl.Width = width;
			SetLocation();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_Dragging = false;
		}
	}
}
