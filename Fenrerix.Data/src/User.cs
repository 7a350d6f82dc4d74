using System;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// A user in the key file, with his privileges and the Windows logins he may start with.
    /// </summary>
    [Serializable]
    public class User
    {
        public string Username;
        public int UserID;
        public bool IsActive = true;
        public string EmailAddress = "";
        public UserPrivileges Privileges;
        public List<UserLogin> LoginOptions;

        public User()
        {
            Privileges = new UserPrivileges();
            LoginOptions = new List<UserLogin>();
        }

        // True when the login (domain\name) is one of the user's login options.
        public bool IsValidLoginOption(string domainSlashLogin)
        {
            foreach (UserLogin login in LoginOptions)
            {
                if (string.Compare(login.ToString(), domainSlashLogin, true) == 0)
                    return true;
            }
            return false;
        }

        public string ExpectedLoginNames()
        {
            List<string> names = new List<string>();
            foreach (UserLogin login in LoginOptions)
                names.Add(login.ToString());
            return string.Join(", ", names.ToArray());
        }
    }

    /// <summary>
    /// Whether a user must start with one of his login options (Restricted) or not.
    /// </summary>
    public enum UserSecurityMode { Unrestricted, Restricted }

    /// <summary>
    /// How far the guided server configuration has come on this machine.
    /// </summary>
    public enum ServerConfiguration { ServerConfigurationNotNeeded, ServerHaventBeenConfigured, ServerIsConfigured }
}
