// Stand-in for the Windows service manager (System.ServiceProcess), which Mono does not have on
// Linux. Its services are the subkeys of HKLM\SYSTEM\CurrentControlSet\services; each one is
// Running until it is stopped, and Start and Stop change the status that every controller of that
// name in this process sees.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        private static readonly HashSet<string> StoppedServices = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private ServiceController(string serviceName)
        {
            ServiceName = serviceName;
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            get
            {
                lock (StoppedServices)
                {
                    return StoppedServices.Contains(ServiceName) ? ServiceControllerStatus.Stopped : ServiceControllerStatus.Running;
                }
            }
        }

        public static ServiceController[] GetServices()
        {
            using (var services = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services"))
            {
                if (services == null)
                {
                    return new ServiceController[0];
                }
                return services.GetSubKeyNames().Select(name => new ServiceController(name)).ToArray();
            }
        }

        public void Start()
        {
            lock (StoppedServices)
            {
                StoppedServices.Remove(ServiceName);
            }
        }

        public void Stop()
        {
            lock (StoppedServices)
            {
                StoppedServices.Add(ServiceName);
            }
        }

        /// <summary>
        /// Returns once the status is reached; throws a TimeoutException when it is not by the end
        /// of the span.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= end)
                {
                    throw new TimeoutException("The service " + ServiceName + " did not reach " + desiredStatus + " in time.");
                }
                Thread.Sleep(100);
            }
        }
    }
}
