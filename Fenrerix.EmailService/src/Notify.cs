/*
 * Loads a project's configuration from an XML file under the database folder, reads a notification
 * settings file into one string, and defines a serializable record of recipients, a problem report
 * number and a date.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace Fenrerix
{
    public class Notify
    {

	    public Notify() { }

		public static ProjectConfiguration GetProjectConfiguration(string projectFolder)
		{
			string path = Program.DatabaseFolder + @"\" + projectFolder + @"\" + "ProjectConfiguration.xml";
			// A missing file gives null instead of an exception.
			if(! File.Exists(path))
				return null;
			ProjectConfiguration pc = Helper<ProjectConfiguration>.LoadFromXmlFile(path);
			return pc;
		}

	    /// <summary>
	    /// Returns 0 on success and -1 on any exception, and then output keeps whatever lines were
	    /// read before it.
	    /// </summary>
	    public static long ReadNotificationSettings(string notifyFileName, 
		    ref string output)
	    {
		    output = "";
		    try
		    {
			    string line;
			    FileStream fs = 
				    new FileStream(notifyFileName, FileMode.Open, FileAccess.Read);
			    StreamReader sr = new StreamReader(fs);
			    while((line = sr.ReadLine()) != null)
			    {
				    // Each line, the last included, ends with "\n".
				    output = output + line + "\n";
			    }
			    sr.Close();
			    fs.Close();
			    return 0;
		    }
		    catch
		    {
				return -1;
		    }

	    }


    }

	[Serializable]
    public class NotificationItem
    {
	    private string m_Recipients = "";
	    private int m_ProblemReportNumber = 0;
	    /// <summary>
	    /// Defaults to the time the item is created.
	    /// </summary>
	    private DateTime m_NotifyDate = DateTime.Now;
		public  NotificationItem() { }

	    public string Recipients
	    {
		    get{return m_Recipients;}
		    set{m_Recipients = value;}
	    }

	    public int ProblemReportNumber
	    {
		    get{return m_ProblemReportNumber;}
		    set{m_ProblemReportNumber = value;}
	    }

	    public DateTime NotifyDate
	    {
		    get{return m_NotifyDate;}
		    set{m_NotifyDate = value;}
	    }
    }
}
