// Stand-in for System.ServiceProcess.ServiceController, which Mono does not implement: controls this
// machine's services (Host.cs), which run as processes.
using WindowsAdministration;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus { Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7 }

	public class ServiceController
	{
		readonly string m_Name;

		public ServiceController(string name)
		{
			m_Name = name;
		}

		Service Service
		{
			get
			{
				Service service = Service.Find(m_Name);
				if (service == null)
					throw new InvalidOperationException("Service " + m_Name + " was not found on computer '.'.");
				return service;
			}
		}

		public ServiceControllerStatus Status
		{
			// This stub reports only Running or Stopped, while Windows also reports pending and
			// paused states as a service changes.
			get { return Service.Running ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
		}

		public void Start()
		{
			Service service = Service;
			if (service.StartMode == "Disabled")
				throw new InvalidOperationException("Cannot start service " + m_Name + " on computer '.'.");
			if (!service.Running)
				service.Start();
		}

		public void Stop()
		{
			if (Service.Running)
				Service.Stop();
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			if (!Service.WaitFor(desiredStatus == ServiceControllerStatus.Running, timeout))
				throw new TimeoutException("Time out has expired and the operation has not been completed.");
		}
	}
}
