/*
 * Installs the driver whose config is currently selected in the shared InstallerConfig, and
 * reports staged progress to the launching process over the IPC client. Install first checks for
 * administrator rights. It can then add a WinUSB package and remove a configured legacy driver.
 * Last, it picks a fresh install or an update from the library's installation state. Each failure
 * that Install detects sends the client a finished message with a reason before Failure is
 * returned, and OnRun wraps Install and adds a failure log line.
 */
using WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using DriverInstallElevatedProcess.Utility;
using InterProcessCommunication;
using Microsoft.Win32;
using System.IO;
using System.Threading;

namespace DriverInstallElevatedProcess
{
    class InstallationProcess
    {
        ILogger logger;

        InstallerConfig config;
        IpcClient ipcClient;

        public InstallationProcess(ILogger logger, InstallerConfig config, IpcClient ipcClient)
        {
            this.logger = logger;
            this.config = config;
            this.ipcClient = ipcClient;
        }

        /// <summary>
        /// Progress goes 20, 40, 60, 70 and 100. When a progress send returns false, the step
        /// sleeps briefly (20 ms at the first) and carries on, so a missing listener does not stop
        /// the install.
        /// </summary>
        int Install()
        {
            com.Microsoft.Windows.ISystemProxy proxy = com.Microsoft.Windows.WindowsProxy.GetSystemProxy();
            logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 20...");
            if (!ipcClient.SendWaitProgressUpdate(20, 1))
            {
                Thread.Sleep(20);
            }

            // Checked after the first progress update; without administrator rights nothing is
            // installed and the client is told why.
            if (!proxy.IsAdministrator())
            {
                logger.Log(LogLevel.Limit, "Can not be installed unless administrator.");
                logger.Log(LogLevel.FiftyFive, "Error! Must be installed as an administrator.");
                ipcClient.SendClientProcessFinished(false, 1, "Must be installed as an administrator.");
                return Program.Failure;
            }

            logger.Log(LogLevel.Limit, "Woot");

            string extractLocation = com.Microsoft.Windows.WindowsProxy.GetSystemProxy().GetExecutablePath();
            logger.Log(LogLevel.Limit, extractLocation);

            logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 40...");
            if (!ipcClient.SendWaitProgressUpdate(40, 2))
            {
                Thread.Sleep(40);
            }

            // RequiresWinUSB must hold text that bool.Parse accepts, such as "true" or "False".
            // When it is true, the WinUSB package is added only if its service key is absent.
            if (bool.Parse(config.GetDriverConfigStringValue("RequiresWinUSB")))
            {
                if (!IsWinUSBDriverInstalled())
                {
                    if (!InstallSyranexWinUSB())
                    {
                        ipcClient.SendClientProcessFinished(false, 1, "Failed to install WinUSB.");
                        return Program.Failure;
                    }
                }
            }

            if (config != null)
            {
                logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 60...");
                if (!ipcClient.SendWaitProgressUpdate(60, 3))
                {
                    Thread.Sleep(60);
                }

                // Example: executable path C:\App, DriverDir drivers and InfFile printer.inf give
                // C:\App\drivers\printer.inf. The parts are joined with backslashes exactly as
                // given.
                string infPath = string.Format(@"{0}\{1}\{2}", extractLocation, config.GetDriverConfigStringValue("DriverDir"), config.GetDriverConfigStringValue("InfFile"));

                logger.Log(LogLevel.Limit, "Inf Path: " + infPath);

                logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 70...");
                if (!ipcClient.SendWaitProgressUpdate(70, 1))
                {
                    Thread.Sleep(10);
                }

                string legacyDriverName = config.GetDriverConfigStringValue("LegacyDriverName");
                string legacyLangMonitorDllName = config.GetDriverConfigStringValue("LegacyLangMonitorDllName");
                if (string.IsNullOrEmpty(legacyLangMonitorDllName))
                {
                    legacyLangMonitorDllName = string.Empty;
                }

                string configDriverName = config.GetSelectedDriver();
                // The legacy driver is removed only when one is configured and its name differs
                // from the selected driver. For example, legacy A with selected B uninstalls A
                // first, while A with A skips removal.
                if (!string.IsNullOrEmpty(legacyDriverName) && legacyDriverName != configDriverName)
                {
                    logger.Log(LogLevel.Limit, "Uninstalling legacy driver: " + legacyDriverName);
                    if (!DriverInstallUtil.Uninstall(legacyDriverName, legacyLangMonitorDllName))
                    {
                        logger.Log(LogLevel.Critical, "Failed to uninstall legacy driver: " + legacyDriverName);
                        ipcClient.SendClientProcessFinished(false, 1, "Failed to uninstall legacy driver: " + legacyDriverName);
                        return Program.Failure;
                    }
                }

                // State 0 leads to Install and state 1 to Update. Any other value leaves result
                // true, so the method reports success without calling either.
                int installationState = DriverInstallUtil.GetInstallationState();
                bool result = true;
                if (installationState == 0)
                {
                    logger.Log(LogLevel.Limit, "Fresh driver install...");
                    result = DriverInstallUtil.Install(infPath);
                }
                else if (installationState == 1)
                {
                    logger.Log(LogLevel.Limit, "Driver install found, updating...");
                    result = DriverInstallUtil.Update(infPath, legacyLangMonitorDllName);
                }

                // On success the proxy's last error is logged for reference and Success is
                // returned without a finished message; Main sends the closing finished message
                // once every step is done.
                if (result)
                {
                    logger.Log(LogLevel.Limit, "Installer returned true!");
                    logger.Log(LogLevel.Limit, com.Microsoft.Windows.WindowsProxy.GetSystemProxy().GetLastError());
                    logger.Log(LogLevel.FiftyFive, "PseudoUpdate to 100...");
                    if (!ipcClient.SendWaitProgressUpdate(100, 2))
                    {
                        Thread.Sleep(60);
                    }
                    return Program.Success;
                }
                else
                {
                    logger.Log(LogLevel.Limit, "Install failed! ");
                    logger.Log(LogLevel.Limit, "Last Error from Proxy: " + com.Microsoft.Windows.WindowsProxy.GetSystemProxy().GetLastError());
                    // This finished message carries 0 as its second value and the proxy's last
                    // error text as the reason.
                    ipcClient.SendClientProcessFinished(false, 0, com.Microsoft.Windows.WindowsProxy.GetSystemProxy().GetLastError());
                }
            }

            return Program.Failure;
        }

        /// <summary>
        /// Treats the existence of the WinUSB service key under HKLM as proof that the driver is
        /// installed. OpenSubKey returns null when the key is missing, and an opened key is closed
        /// right away.
        /// </summary>
        bool IsWinUSBDriverInstalled()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\WinUSB");
            if (key != null)
            {
                key.Close();
                return true;
            }
            return false;
        }

        bool InstallSyranexWinUSB()
        {
            // The INF name from config is resolved against the executable folder inside
            // AddDriverToDriverStore.
            return PnpUtil.AddDriverToDriverStore(config.GetDriverConfigStringValue("SyranexWinUSBInfFile"), logger);
        }

        /// <summary>
        /// Called by Main; it returns Install's code unchanged and only adds a log entry when that
        /// code is not Success.
        /// </summary>
        public int OnRun()
        {
            int result = Install();
            if (result != Program.Success)
            {
                logger.Log(LogLevel.FiftyFive, "DriverFailed");
            }

            return result;
        } /* END ONRUN */
    }
}
