/*
 * Uninstalls the currently selected driver with a background service stopped. After a progress
 * update it lists services, stops the named service if it is running or starting, and asks the
 * install library to remove the driver. A finally block lists services again and starts that
 * service whenever it is found stopped or stopping, so it is restarted even when the uninstall
 * fails.
 */
using WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using DriverInstallElevatedProcess.Utility;
using InterProcessCommunication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DriverInstallElevatedProcess
{
    class UninstallProcess
    {
        ILogger logger;

        InstallerConfig config;
        IpcClient ipcClient;

        /// <summary>
        /// Service list shared by both phases of Uninstall. It is refreshed in the finally block so
        /// the restart check sees the state after the stop.
        /// </summary>
        List<ServicesUtil.ServiceInfo> services;

        public UninstallProcess(ILogger logger, InstallerConfig config, IpcClient ipcClient)
        {
            this.logger = logger;
            this.config = config;
            this.ipcClient = ipcClient;
        }

        public int Uninstall()
        {
            int returnValue = Program.Success;

            logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 50...");
            // A false result from the progress send only causes a 50 ms pause; the uninstall goes
            // ahead.
            if (!ipcClient.SendWaitProgressUpdate(50, 1))
            {
                Thread.Sleep(50);
            }


            /**
             *  Get Service Info and start/stop the DataAutomation service if it exists
             */
            services = ServicesUtil.EnumServices(logger);

            try
            {
                if (services.Where(s => s.ServiceName.Equals("Syranex.DataAutomation")).Any())
                {
                    // Single throws InvalidOperationException if two services share the name, and
                    // the catch below turns that into Failure.
                    var selectedService = services.Single(s => s.ServiceName.Equals("Syranex.DataAutomation"));
                    if (selectedService.State == ServicesUtil.ServiceState.Running || selectedService.State == ServicesUtil.ServiceState.StartPending)
                    {
                        logger.Log(LogLevel.FiftyFive, "Stopping DataAutomation...");
                        ServicesUtil.StopService("Syranex.DataAutomation", logger);
                    }
                }

                // An empty string is passed as the lang monitor name, unlike the legacy removal in
                // InstallationProcess, which passes the configured one.
                if (!DriverInstallUtil.Uninstall(config.GetSelectedDriver(), string.Empty))
                {
                    returnValue = Program.Failure;
                }
            }
            catch (InvalidOperationException ioe)
            {
                // Only InvalidOperationException is caught here, and it fails the uninstall; other
                // exceptions leave after the finally block.
                logger.Log(LogLevel.Critical, ioe.Message);
                returnValue = Program.Failure;
            }
            finally
            {
                services = ServicesUtil.EnumServices(logger);
                try
                {
                    if (services.Where(s => s.ServiceName.Equals("Syranex.DataAutomation")).Any())
                    {
                        var selectedService = services.Single(s => s.ServiceName.Equals("Syranex.DataAutomation"));
                        // The service is started whenever it is found stopped or stopping, whether
                        // or not this method stopped it.
                        if (selectedService.State == ServicesUtil.ServiceState.Stopped || selectedService.State == ServicesUtil.ServiceState.StopPending)
                        {
                            logger.Log(LogLevel.FiftyFive, "Starting DataAutomation...");
                            ServicesUtil.StartService("Syranex.DataAutomation", logger);
                        }
                    }
                }
                catch (InvalidOperationException ioe)
                {
                    // Errors while restarting are only logged and do not change returnValue.
                    logger.Log(LogLevel.FiftyFive, ioe.Message);
                }
            }

            return returnValue;
        }
    }
}
