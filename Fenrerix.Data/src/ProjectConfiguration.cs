/*
 * Holds a project's settings as one serializable object; the constructor gives every string
 * property "" or a default, creates the user list and the form configuration, and sets closing to
 * status 8. The user methods all go through GetProjectUser, a linear search of Users by UserID
 * that yields the first match or null.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// A project's settings (ProjectConfiguration.xml in the project folder): its database, its
    /// form, its users, workflow, notification and the text templates of each action.
    /// </summary>
    [Serializable]
    public class ProjectConfiguration
    {
        public string Name { get; set; }
        public string Folder { get; set; }
        public string DatabaseVersion { get; set; }
        public string DatabaseProvider { get; set; }
        public ProblemReportConfiguration ProblemReportConfiguration { get; set; }
        /// <summary>
        /// Searched by UserID, so when two entries share an ID only the first can be found or
        /// removed.
        /// </summary>
        public List<ProjectUser> Users { get; set; }
        public bool RestrictUserAccess { get; set; }
        public bool AllowWork { get; set; }
        public bool AllowStatusModification { get; set; }
        public bool PromptBeforeClose { get; set; }
        // Status after which the report is closed: 4 resolved, 6 verified, 8 closed separately.
        public int WhenToClose { get; set; }
        public AssignmentOption WhenToAssign { get; set; }
        public bool NotificationEnabled { get; set; }
        public bool DailyReminder { get; set; }
        public string Assigner { get; set; }
        public string Closer { get; set; }
        public string EmailSubject { get; set; }
        public string EmailMessage { get; set; }
        public string TemplateNew { get; set; }
        public string TemplateAssign { get; set; }
        public string TemplateInvestigate { get; set; }
        public string TemplateResolve { get; set; }
        public string TemplateVerify { get; set; }
        public string TemplateFail { get; set; }
        public string TemplatePostpone { get; set; }
        public string TemplateClose { get; set; }
        public string TemplateModify { get; set; }
        public string TemplateAppend { get; set; }

        public ProjectConfiguration()
        {
            Name = Folder = "";
            DatabaseVersion = "6.0";
            // Jet 4.0 OLE DB provider, the default for a new project's database.
            DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
            ProblemReportConfiguration = new ProblemReportConfiguration();
            Users = new List<ProjectUser>();
            WhenToClose = 8;
            Assigner = Closer = EmailSubject = EmailMessage = "";
            TemplateNew = TemplateAssign = TemplateInvestigate = TemplateResolve = TemplateVerify = "";
            TemplateFail = TemplatePostpone = TemplateClose = TemplateModify = TemplateAppend = "";
        }

        /// <summary>
        /// First user in list order with this ID, or null when none has it.
        /// </summary>
        public ProjectUser GetProjectUser(int userID)
        {
            foreach (ProjectUser projectUser in Users)
            {
                if (projectUser.UserID == userID)
                    return projectUser;
            }
            return null;
        }

        public bool IsProjectUser(int userID)
        {
            // Same search as GetProjectUser, so it costs one pass over Users.
            return GetProjectUser(userID) != null;
        }

        public void RemoveProjectUser(int userID)
        {
            // With no matching user, GetProjectUser returns null and List.Remove(null) finds
            // nothing, so the call does nothing; only the first matching entry is removed.
            Users.Remove(GetProjectUser(userID));
        }

        /// <summary>
        /// True as soon as any user holds SetupPrivilege, inactive users included since IsActive
        /// isn't checked; an empty list gives false.
        /// </summary>
        public bool UserWithSetupPrivilegeExists()
        {
            foreach (ProjectUser projectUser in Users)
            {
                if (projectUser.Privileges.SetupPrivilege)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A user named in a project's own user list, with the privileges the project gives him.
    /// </summary>
    [Serializable]
    public class ProjectUser
    {
        public int UserID;
        public string Username;
        public bool IsActive = true;
        public UserPrivileges Privileges = new UserPrivileges();
    }
}
