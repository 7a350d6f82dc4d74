using System;
using System.Threading;

namespace Fenrerix
{
	/// <summary>
	/// The PR-Tracker server, which the client's setup starts as the "PR-Tracker Server" service.
	/// It publishes PrtrackerInterface for the database folder in Settings.xml, on the remoting
	/// protocol, port and object URI that Settings.xml names, and serves until it is stopped.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			ExManager.LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\Prtracker.Server.log";
			PrtrackerInterface server = new PrtrackerInterface();
			server.Publish();
			ExManager.LogMessage("PR-Tracker Server is serving " + server.DatabaseLocation);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
