/*
 * Keeps a list of recent files, each pairing a display name with a path. Each lookup walks the
 * list, compares by lowercasing both sides, and stops at the first match. A miss returns an empty
 * string or false.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Fenrerix 
{
    [Serializable()]
    public class RecentFileSettings 
    {
        public List<RecentFile> RecentFileList;

        public RecentFileSettings() 
        {
            RecentFileList = new List<RecentFile>();
        }

        /// <summary>
        /// Returns the name of the first entry whose path matches ignoring case, e.g. "C:\A.html"
        /// matches "c:\a.html"; a null pathName throws.
        /// </summary>
        public string GetRecentFileName(string pathName) 
        {
            foreach (RecentFile rf in RecentFileList) 
            {
                if (pathName.ToLower() == rf.Pathname.ToLower())
                    return rf.Name;
            }
            return "";
        }

        /// <summary>
        /// The reverse lookup: matches on name and returns the path, or "" when no entry matches.
        /// </summary>
        public string GetRecentFilePathName(string name) 
        {
            foreach (RecentFile rf in RecentFileList) 
            {
                if (name.ToLower() == rf.Name.ToLower())
                    return rf.Pathname;
            }
            return "";
        }

        /// <summary>
        /// Uses the same path match as GetRecentFileName but reports only whether an entry exists.
        /// </summary>
        public bool RecentFileNameAlreadyInUse(string pathName)
        {
            foreach(RecentFile rf in RecentFileList) 
            {
                if (pathName.ToLower() == rf.Pathname.ToLower())
                    return true;
            }
            return false;
        }

    }

    [Serializable()]
    public class RecentFile 
    {

    #region Data Members

        /// <summary>
        /// Both values start empty so a new entry can be compared without error; setting either to
        /// null would make the lookups throw.
        /// </summary>
        private string m_Name = "";
        private string m_Pathname = "";

    #endregion

    #region Properties

        public string Name 
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Pathname 
        {
            get { return m_Pathname; }
            set { m_Pathname = value; }
        }

    #endregion

        public RecentFile()
        {
        }

    } 
}
