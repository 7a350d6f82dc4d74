using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Edits the administrator contact information kept in the key. The caller hands in a clone
	/// of the key and takes it back on OK.
	/// </summary>
	internal class frmSetupAdmin : PrtrackerDialog
	{
		private Label lblNotes;
		private TextBox txtContact = new TextBox();
		private Button buttonOK;
		private Button buttonCancel;
		private Key m_Key;

		public frmSetupAdmin()
		{
			lblNotes = AddLabel("", 10, 10);
			lblNotes.AutoSize = false;
			lblNotes.Size = new Size(400, 45);
			txtContact.Multiline = true;
			txtContact.AcceptsReturn = true;
			txtContact.Location = new Point(10, 60);
			txtContact.Size = new Size(400, 150);
			Controls.Add(txtContact);
			buttonOK = AddButton("", 250, 220, DialogResult.OK, delegate { m_Key.AdministratorContactInformation = txtContact.Text; });
			buttonCancel = AddButton("", 335, 220, DialogResult.Cancel, null);
			ClientSize = new Size(420, 255);
		}

		public Key Key
		{
			get { return m_Key; }
			set
			{
				m_Key = value;
				txtContact.Text = value.AdministratorContactInformation;
			}
		}

		public PrtrackerStrings Strings
		{
			set
			{
				Text = value.SetupAdminContactInfo;
				lblNotes.Text = value.SetupAdminNotes;
				buttonOK.Text = value.OK;
				buttonCancel.Text = value.Cancel;
			}
		}
	}
}
