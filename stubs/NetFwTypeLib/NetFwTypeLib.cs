// Stand-in for the Windows Firewall COM type library (NetFwTypeLib, hnetcfg.dll): the interfaces and
// enums that the client's WindowsFirewallController names, and the classes behind the ProgIDs that it asks
// for (HNetCfg.FwMgr, HNetCfg.FwOpenPort, HNetCfg.FwAuthorizedApplication), which Mono cannot
// activate. The firewall keeps its settings, opened ports and authorised programs in Firewall.xml
// under the common application data folder (/usr/share/Windows under Mono).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace NetFwTypeLib
{
	public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6, NET_FW_IP_PROTOCOL_UDP = 17, NET_FW_IP_PROTOCOL_ANY = 256 }

	public enum NET_FW_PROFILE_TYPE_ { NET_FW_PROFILE_DOMAIN = 0, NET_FW_PROFILE_STANDARD = 1, NET_FW_PROFILE_CURRENT = 2 }

	public interface INetFwMgr
	{
		INetFwPolicy LocalPolicy { get; }
		NET_FW_PROFILE_TYPE_ CurrentProfileType { get; }
	}

	public interface INetFwPolicy
	{
		INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
	}

	public interface INetFwProfile
	{
		bool FirewallEnabled { get; set; }
		bool ExceptionsNotAllowed { get; set; }
		INetFwAuthorizedApplications AuthorizedApplications { get; }
		INetFwOpenPorts GloballyOpenPorts { get; }
	}

	public interface INetFwAuthorizedApplication
	{
		string Name { get; set; }
		string ProcessImageFileName { get; set; }
		bool Enabled { get; set; }
	}

	public interface INetFwAuthorizedApplications
	{
		void Add(INetFwAuthorizedApplication app);
		void Remove(string imageFileName);
		INetFwAuthorizedApplication Item(string imageFileName);
	}

	public interface INetFwOpenPort
	{
		string Name { get; set; }
		int Port { get; set; }
		NET_FW_IP_PROTOCOL_ Protocol { get; set; }
		bool Enabled { get; set; }
	}

	public interface INetFwOpenPorts
	{
		void Add(INetFwOpenPort port);
		void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
		INetFwOpenPort Item(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
	}

	/// <summary>HNetCfg.FwMgr: the firewall of this machine, with one profile.</summary>
	public class NetFwMgr : INetFwMgr, INetFwPolicy
	{
		public INetFwPolicy LocalPolicy { get { return this; } }
		/// <summary>
		/// This stub always reports the STANDARD profile as current, whereas Windows reports the
		/// profile actually in force.
		/// </summary>
		public NET_FW_PROFILE_TYPE_ CurrentProfileType { get { return NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD; } }

		/// <summary>
		/// Every profile type, DOMAIN and CURRENT included, gives the same profile here, read again
		/// from Firewall.xml on each call. So an object fetched earlier does not see changes saved
		/// through one fetched later, while Windows keeps separate domain and standard profiles
		/// that both reflect the live firewall.
		/// </summary>
		public INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType)
		{
			return NetFwProfile.Load();
		}
	}

	/// <summary>HNetCfg.FwOpenPort</summary>
	public class NetFwOpenPort : INetFwOpenPort
	{
		public string Name { get; set; }
		public int Port { get; set; }
		public NET_FW_IP_PROTOCOL_ Protocol { get; set; }
		public bool Enabled { get; set; } = true;
	}

	/// <summary>HNetCfg.FwAuthorizedApplication</summary>
	public class NetFwAuthorizedApplication : INetFwAuthorizedApplication
	{
		public string Name { get; set; }
		public string ProcessImageFileName { get; set; }
		public bool Enabled { get; set; } = true;
	}

	/// <summary>The firewall's profile and its two lists, saved on each change. An entry that is not in a list is not found (FileNotFoundException, as from COM).</summary>
	public class NetFwProfile : INetFwProfile, INetFwAuthorizedApplications, INetFwOpenPorts
	{
		static readonly string Record = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Windows", "Firewall.xml");
		public bool Enabled = true;
		public bool NoExceptions;
		public List<NetFwOpenPort> Ports = new List<NetFwOpenPort>();
		public List<NetFwAuthorizedApplication> Applications = new List<NetFwAuthorizedApplication>();

		internal static NetFwProfile Load()
		{
			if (!File.Exists(Record))
				return new NetFwProfile();
			using (Stream stream = File.OpenRead(Record))
				return (NetFwProfile)new XmlSerializer(typeof(NetFwProfile)).Deserialize(stream);
		}

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Record));
			using (Stream stream = File.Create(Record))
				new XmlSerializer(typeof(NetFwProfile)).Serialize(stream, this);
		}

		bool INetFwProfile.FirewallEnabled { get { return Enabled; } set { Enabled = value; Save(); } }
		bool INetFwProfile.ExceptionsNotAllowed { get { return NoExceptions; } set { NoExceptions = value; Save(); } }
		INetFwAuthorizedApplications INetFwProfile.AuthorizedApplications { get { return this; } }
		INetFwOpenPorts INetFwProfile.GloballyOpenPorts { get { return this; } }

		void INetFwAuthorizedApplications.Add(INetFwAuthorizedApplication app)
		{
			Applications.RemoveAll(a => a.ProcessImageFileName == app.ProcessImageFileName);
			Applications.Add((NetFwAuthorizedApplication)app);
			Save();
		}

		void INetFwAuthorizedApplications.Remove(string imageFileName)
		{
			Applications.RemoveAll(a => a.ProcessImageFileName == imageFileName);
			Save();
		}

		INetFwAuthorizedApplication INetFwAuthorizedApplications.Item(string imageFileName)
		{
			NetFwAuthorizedApplication app = Applications.Find(a => a.ProcessImageFileName == imageFileName);
			if (app == null)
				throw new FileNotFoundException(imageFileName);
			return app;
		}

		void INetFwOpenPorts.Add(INetFwOpenPort port)
		{
			Ports.RemoveAll(p => p.Port == port.Port && p.Protocol == port.Protocol);
			Ports.Add((NetFwOpenPort)port);
			Save();
		}

		void INetFwOpenPorts.Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
		{
			Ports.RemoveAll(p => p.Port == portNumber && p.Protocol == ipProtocol);
			Save();
		}

		INetFwOpenPort INetFwOpenPorts.Item(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
		{
			NetFwOpenPort port = Ports.Find(p => p.Port == portNumber && p.Protocol == ipProtocol);
			if (port == null)
				throw new FileNotFoundException(portNumber.ToString());
			return port;
		}
	}
}
