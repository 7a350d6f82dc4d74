using System;

namespace Fenrerix
{
	/// <summary>
	/// Edits the privileges a project gives one of its users, with the same check boxes as the
	/// default privileges. The caption set by the caller is kept.
	/// </summary>
	internal class frmProjectPrivileges : frmDefaultUserPrivileges
	{
		private ProjectUser m_ProjectUser;

		public ProjectUser ProjectUser
		{
			get
			{
				m_ProjectUser.Privileges = UserPrivileges;
				return m_ProjectUser;
			}
			set
			{
				m_ProjectUser = value;
				UserPrivileges = value.Privileges;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			string caption = Text;
			base.OnLoad(e);
			Text = caption;
		}
	}
}
