using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Shown while the program starts; Program.Main closes it once SplashedForTwoSeconds is true.
	/// It is built before the strings are loaded, so it shows only the assembly's own attributes.
	/// </summary>
	internal class frmSplash : Form
	{
		private DateTime m_ShownAt = DateTime.Now;

		public frmSplash()
		{
			AssemblyInfo assemblyInfo = new AssemblyInfo();
			Label lblProduct = new Label();
			lblProduct.Font = new Font(Font.FontFamily, 20, FontStyle.Bold);
			lblProduct.Text = assemblyInfo.Product;
			lblProduct.TextAlign = ContentAlignment.MiddleCenter;
			lblProduct.Dock = DockStyle.Fill;
			Label lblVersion = new Label();
			lblVersion.Text = "Version " + assemblyInfo.Version + "\r\n" + assemblyInfo.Copyright;
			lblVersion.TextAlign = ContentAlignment.MiddleCenter;
			lblVersion.Dock = DockStyle.Bottom;
			lblVersion.Height = 40;
			Controls.Add(lblProduct);
			Controls.Add(lblVersion);
			ClientSize = new Size(400, 200);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			BackColor = Color.White;
			Shown += delegate { m_ShownAt = DateTime.Now; };
		}

		public bool SplashedForTwoSeconds
		{
			get { return (DateTime.Now - m_ShownAt).TotalSeconds >= 2; }
		}
	}
}
