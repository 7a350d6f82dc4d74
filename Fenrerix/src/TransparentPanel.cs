using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// A panel laid over a field to catch the mouse, so that the field below cannot be changed
	/// while the panel is in front. It shows what lies below it: the parent's background and the
	/// sibling controls it covers (drawn, since a window system may not let them show through).
	/// </summary>
	public class TransparentPanel : Panel
	{
		public TransparentPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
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
			if (Parent != null)
				e.Graphics.Clear(Parent.BackColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Parent == null) return;
			foreach (Control sibling in Parent.Controls)
			{
				if (sibling != this && sibling.Visible && sibling.Bounds.IntersectsWith(Bounds))
					Draw(e.Graphics, sibling, sibling.Left - Left, sibling.Top - Top);
			}
		}

		/// <summary>
		/// Draws the control and then its children on top.
		/// </summary>
		private static void Draw(Graphics graphics, Control control, int x, int y)
		{
			if (control.Width <= 0 || control.Height <= 0) return;
			using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
				graphics.DrawImage(bitmap, x, y);
			}
			// A combo box's edit box is not among its Controls, so its text is drawn here.
			if (control is ComboBox)
				TextRenderer.DrawText(graphics, control.Text, control.Font, new Rectangle(x + 3, y, control.Width - 20, control.Height),
					control.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			foreach (Control child in control.Controls)
			{
				if (child.Visible)
					Draw(graphics, child, x + child.Left, y + child.Top);
			}
		}
	}
}
