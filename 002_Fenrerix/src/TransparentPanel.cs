using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// A panel that paints nothing; laid over a field, it catches the mouse so that the field
	/// below cannot be changed while it stays visible.
	/// </summary>
	public class TransparentPanel : Panel
	{
		public TransparentPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = System.Drawing.Color.Transparent;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
	}
}
