using System.Collections.Generic;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace DriverInstallElevatedProcess.Utility
{
    /// <summary>
    /// Lists, stops and starts Windows services through sc.exe from the system folder; a stop or
    /// start counts as successful only when the exit code is 0.
    /// </summary>
    class ServicesUtil : CmdUtil
    {
        // Numbered as Windows numbers the current state of a service
        public enum ServiceState
        {
            Stopped = 1,
            StartPending = 2,
            StopPending = 3,
            Running = 4,
            ContinuePending = 5,
            PausePending = 6,
            Paused = 7
        }

        public struct ServiceInfo
        {
            public string ServiceName;
            public ServiceState State;
        }

        protected const string exeName = @"sc.exe";

        // Get every service with its current state
        public static List<ServiceInfo> EnumServices(ILogger logger = null)
        {
            List<ServiceInfo> services = new List<ServiceInfo>();

            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, ServicesUtil.exeName);
            string parameters = @"query type= service state= all";
            string commandOutput = getCommandOutput(executable, parameters, logger);

            if (string.IsNullOrEmpty(commandOutput)) return services;

            // Each service starts with its SERVICE_NAME line; its STATE line reads "STATE : 4  RUNNING"
            ServiceInfo serviceInfo = new ServiceInfo();
            foreach (string line in commandOutput.Split('\n'))
            {
                string[] field = line.Split(new[] { ':' }, 2);
                if (field.Length != 2) continue;

                if (field[0].Trim() == "SERVICE_NAME")
                {
                    serviceInfo = new ServiceInfo { ServiceName = field[1].Trim() };
                }
                else if (field[0].Trim() == "STATE" && serviceInfo.ServiceName != null)
                {
                    serviceInfo.State = (ServiceState)int.Parse(field[1].Trim().Split(' ')[0]);
                    services.Add(serviceInfo);
                }
            }

            return services;
        }

        public static bool StopService(string serviceName, ILogger logger = null)
        {
            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, ServicesUtil.exeName);
            string parameters = string.Format(@"stop ""{0}""", serviceName);

            return (runCommand(executable, parameters, logger) == 0);
        }

        public static bool StartService(string serviceName, ILogger logger = null)
        {
            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, ServicesUtil.exeName);
            string parameters = string.Format(@"start ""{0}""", serviceName);

            return (runCommand(executable, parameters, logger) == 0);
        }
    }
}
