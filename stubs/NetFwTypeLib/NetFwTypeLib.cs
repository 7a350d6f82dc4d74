// Stand-in for the Windows Firewall COM type library (NetFwTypeLib, hnetcfg.dll): only the
// interfaces and enums that 002's WindowsFirewallController names. There is no Windows Firewall
// here and Mono cannot activate its ProgIDs, so the controller finds no firewall and the setup
// skips opening the port, as it does on Windows without a firewall.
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
}
