// Stand-in for what Windows keeps about this machine's administration: its services, shares and folder
// rights. The records are files in a folder under the common application data folder
// (/usr/share/Windows under Mono). The services are this suite's own programs, found beside the
// running program, and run as processes: the server program under mono, the e-mail service under
// mono-service.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Threading;

namespace WindowsAdministration
{
	public static class Host
	{
		/// <summary>The folder of the records, created when first asked for.</summary>
		public static string Folder(string name)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Windows", name);
			Directory.CreateDirectory(folder);
			return folder;
		}
	}

	/// <summary>Stands for Directory.SetAccessControl, which Mono does not support: records the folder's rights.</summary>
	public static class FolderRights
	{
		public static void SetAccessControl(string path, DirectorySecurity security)
		{
			if (!Directory.Exists(path))
				throw new DirectoryNotFoundException(path);
			File.AppendAllText(Path.Combine(Host.Folder("Security"), "FolderRights.txt"),
				Path.GetFullPath(path) + "\t" + security.GetSecurityDescriptorSddlForm(AccessControlSections.Access) + "\n");
		}
	}

	/// <summary>A service of this machine: its start mode is recorded, its process id is kept while it runs.</summary>
	public class Service
	{
		// The services as their installers register them: name (also the display name), host, program, start mode.
		static readonly string[,] Installed = {
			{ "PR-Tracker Server", "mono", "Fenrerix.Server.exe", "Manual" },
			{ "PR-Tracker Email Service", "mono-service", "Fenrerix.EmailService.exe", "Disabled" } };

		public readonly string Name;
		readonly string m_Host, m_Program, m_StartMode;

		Service(int i)
		{
			Name = Installed[i, 0];
			m_Host = Installed[i, 1];
			m_Program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Installed[i, 2]);
			m_StartMode = Installed[i, 3];
		}

		/// <summary>The services whose programs are installed beside the running program.</summary>
		public static List<Service> All()
		{
			List<Service> services = new List<Service>();
			for (int i = 0; i < Installed.GetLength(0); i++)
			{
				Service service = new Service(i);
				if (File.Exists(service.m_Program))
					services.Add(service);
			}
			return services;
		}

		/// <summary>The service of that name, or null.</summary>
		public static Service Find(string name)
		{
			return All().Find(service => service.Name == name);
		}

		string StateFile(string extension)
		{
			return Path.Combine(Host.Folder("Services"), Path.GetFileNameWithoutExtension(m_Program) + extension);
		}

		public string StartMode
		{
			get { return File.Exists(StateFile(".startmode")) ? File.ReadAllText(StateFile(".startmode")) : m_StartMode; }
			set { File.WriteAllText(StateFile(".startmode"), value); }
		}

		public bool Running
		{
			get
			{
				// The process is running while /proc has it and it is not a zombie.
				string pid = File.Exists(StateFile(".pid")) ? File.ReadAllText(StateFile(".pid")).Trim() : "";
				string stat = "/proc/" + pid + "/stat";
				return pid != "" && File.Exists(stat) && !File.ReadAllText(stat).Contains(") Z ");
			}
		}

		public void Start()
		{
			ProcessStartInfo start;
			if (m_Host == "mono-service")
				start = new ProcessStartInfo("mono-service", "-l:" + StateFile(".pid") + " \"" + m_Program + "\"");
			else
				start = new ProcessStartInfo(m_Host, "\"" + m_Program + "\"");
			start.UseShellExecute = false;
			start.WorkingDirectory = Path.GetDirectoryName(m_Program);
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process process = Process.Start(start);
			// mono-service writes its own process id to its lock file.
			if (m_Host != "mono-service")
				File.WriteAllText(StateFile(".pid"), process.Id.ToString());
		}

		public void Stop()
		{
			Process.Start("kill", File.ReadAllText(StateFile(".pid")).Trim()).WaitForExit();
		}

		/// <summary>Waits until the service runs (or has stopped); false once the timeout has passed.</summary>
		public bool WaitFor(bool running, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			while (Running != running)
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}
	}
}
