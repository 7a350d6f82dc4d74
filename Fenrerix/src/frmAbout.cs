using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// The client's About box: product, version, copyright and the usage warning.
	/// </summary>
	internal class frmAbout : PrtrackerDialog
	{
		public frmAbout()
		{
			AssemblyInfo assemblyInfo = new AssemblyInfo();
			Label lblAbout = AddLabel(assemblyInfo.Product + "\r\n" + string.Format("Version {0}", assemblyInfo.Version) + "\r\n\r\n" +
				Program.Text.CopyRight + "\r\n\r\n" + Program.Text.UsageWarning, 20, 20);
			lblAbout.AutoSize = false;
			lblAbout.Size = new Size(380, 160);
			AddButton(Program.Text.OK, 325, 190, DialogResult.OK, null);
			ClientSize = new Size(420, 225);
			Text = Program.Text.About;
		}
	}
}
