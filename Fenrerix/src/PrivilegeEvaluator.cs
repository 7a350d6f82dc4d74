namespace Fenrerix
{
	/// <summary>
	/// Works out a user's privileges in one project: with restricted access they are the
	/// privileges the project gives the user (none for a user not in its list), otherwise the
	/// user's own.
	/// </summary>
	internal class PrivilegeEvaluator
	{
		private UserPrivileges m_Privileges;

		public PrivilegeEvaluator(User user, ProjectConfiguration projectConfiguration)
		{
			if (projectConfiguration.RestrictUserAccess)
			{
				ProjectUser projectUser = projectConfiguration.GetProjectUser(user.UserID);
				m_Privileges = projectUser == null ? new UserPrivileges() : projectUser.Privileges;
			}
			else
				m_Privileges = user.Privileges;
		}

		public bool Delete
		{
			get { return m_Privileges.DeletePrivilege; }
		}
	}
}
