// Stand-in for WMI through System.Management, which Mono does not implement: the members that the
// client's setup calls, on the records of Host.cs. Win32_Share.Create records a share;
// Win32_Service objects are this machine's services, with their StartMode, and ChangeStartMode.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using WindowsAdministration;

namespace System.Management
{
	public class InvokeMethodOptions { }

	public class PropertyData
	{
		public object Value;
	}

	public class PropertyDataCollection
	{
		readonly Hashtable m_Values;

		internal PropertyDataCollection(Hashtable values)
		{
			m_Values = values;
		}

		public PropertyData this[string name]
		{
			get { PropertyData data = new PropertyData(); data.Value = m_Values[name]; return data; }
		}
	}

	public class ManagementBaseObject
	{
		protected readonly Hashtable m_Values = new Hashtable();

		public object this[string name]
		{
			get { return m_Values[name]; }
			set { m_Values[name] = value; }
		}

		public PropertyDataCollection Properties
		{
			get { return new PropertyDataCollection(m_Values); }
		}
	}

	/// <summary>A Win32_Service instance.</summary>
	public class ManagementObject : ManagementBaseObject
	{
		readonly Service m_Service;

		internal ManagementObject(Service service)
		{
			m_Service = service;
			this["Name"] = this["DisplayName"] = service.Name;
			this["StartMode"] = service.StartMode;
		}

		/// <summary>ChangeStartMode: 0 once set, 21 (invalid parameter) for a mode Windows does not know.</summary>
		public object InvokeMethod(string methodName, object[] args)
		{
			if (methodName != "ChangeStartMode")
				throw new ManagementException("Invalid method " + methodName);
			string mode = (string)args[0];
			if (Array.IndexOf(new string[] { "Boot", "System", "Automatic", "Manual", "Disabled" }, mode) < 0)
				return 21u;
			m_Service.StartMode = mode;
			this["StartMode"] = mode;
			return 0u;
		}
	}

	public class ManagementException : Exception
	{
		public ManagementException(string message) : base(message) { }
	}

	/// <summary>A WMI class: Win32_Share, whose Create records a share.</summary>
	public class ManagementClass
	{
		readonly string m_Path;

		public ManagementClass(string path)
		{
			m_Path = path;
		}

		public ManagementBaseObject GetMethodParameters(string methodName)
		{
			return new ManagementBaseObject();
		}

		/// <summary>Create returns 0 once the share is recorded, 22 if the name is shared already, 24 for a folder that does not exist.</summary>
		public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
		{
			if (m_Path != "Win32_Share" || methodName != "Create")
				throw new ManagementException("Invalid class or method " + m_Path + "." + methodName);
			string record = Path.Combine(Host.Folder("Shares"), (string)inParameters["Name"]);
			ManagementBaseObject result = new ManagementBaseObject();
			if (File.Exists(record))
				result["ReturnValue"] = 22u;
			else if (!Directory.Exists((string)inParameters["Path"]))
				result["ReturnValue"] = 24u;
			else
			{
				File.WriteAllLines(record, new string[] { "Path=" + inParameters["Path"], "Description=" + inParameters["Description"], "Type=" + inParameters["Type"] });
				result["ReturnValue"] = 0u;
			}
			return result;
		}
	}

	public class ObjectQuery
	{
		public readonly string QueryString;

		public ObjectQuery(string query)
		{
			QueryString = query;
		}
	}

	public class ManagementObjectCollection : List<ManagementObject> { }

	/// <summary>Runs a query over Win32_Service: the services whose name the query names in quotes.</summary>
	public class ManagementObjectSearcher
	{
		readonly ObjectQuery m_Query;

		public ManagementObjectSearcher(ObjectQuery query)
		{
			m_Query = query;
		}

		public ManagementObjectCollection Get()
		{
			if (m_Query.QueryString.IndexOf("FROM Win32_Service", StringComparison.OrdinalIgnoreCase) < 0)
				throw new ManagementException("Invalid class in " + m_Query.QueryString);
			ManagementObjectCollection result = new ManagementObjectCollection();
			foreach (Service service in Service.All())
			{
				if (m_Query.QueryString.Contains("'" + service.Name + "'"))
					result.Add(new ManagementObject(service));
			}
			return result;
		}
	}
}
