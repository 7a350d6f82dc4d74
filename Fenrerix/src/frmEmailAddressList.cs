using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Shows the e-mail addresses of the active users as one list to copy into a mail program.
	/// </summary>
	internal class frmEmailAddressList : PrtrackerDialog
	{
		public frmEmailAddressList(Key key)
		{
			StringBuilder addresses = new StringBuilder();
			foreach (User user in key.UserList)
			{
				if (user.IsActive && !string.IsNullOrEmpty(user.EmailAddress))
					addresses.AppendFormat("{0} <{1}>; ", user.Username, user.EmailAddress);
			}
			TextBox txtAddresses = new TextBox();
			txtAddresses.Multiline = true;
			txtAddresses.ReadOnly = true;
			txtAddresses.ScrollBars = ScrollBars.Vertical;
			txtAddresses.Location = new Point(10, 10);
			txtAddresses.Size = new Size(400, 200);
			txtAddresses.Text = addresses.ToString();
			Controls.Add(txtAddresses);
			AddButton(Program.Text.Close, 335, 220, DialogResult.Cancel, null);
			ClientSize = new Size(420, 255);
			Text = Program.Text.EmailAddressList;
		}
	}
}
