/*
 * Entry point of the elevated helper. It opens an IPC client on a named pipe, tidies a start menu
 * shortcut for an installed print utility, reads the installer config from the executable folder
 * and then runs the steps chosen by command line switches. For each driver named by -driver, or
 * every option with -driver=all, it selects that config, initialises the install library and runs
 * uninstall and then install as requested. -diagnostic runs once after the loop. The first failing
 * step sends a finished message with its code and exits; otherwise one success message is sent. On
 * every exit, the finally block adjusts file permissions and closes the pipe.
 */
using WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using com.Microsoft.Windows;
using DriverInstallElevatedProcess.Utility;
using InterProcessCommunication;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WindowsServices;
using IWshRuntimeLibrary;

namespace DriverInstallElevatedProcess
{
    class Program
    {
        private const string logFilename = "SyranexCustomElevatedProcessLog.txt";

        public static readonly string driverInstallLibFilename = "DriverInstallLib.log";

        /// <summary>
        /// Exit codes returned by Main and by each process step, which callers compare against
        /// instead of literal numbers.
        /// </summary>
        public const int Success = 0;
        public const int Failure = -1;

        static int Main(string[] args)
        {
            // Setup Log File
            FileLogger logger = new FileLogger(logFilename);
            logger.Log(LogLevel.FiftyFive, "Beginning Elevated Process Log...");

            // Create communication client
            IpcClient ipcClient = null;

            // Stays Failure unless an uninstall, install or diagnostic step assigns it.
            int returnValue = Program.Failure;

            try
            {
                // Create client and open
                ipcClient = new IpcClient(logger);
                // The pipe is opened before anything else so later failures, including exceptions,
                // can be reported to the waiting process.
                ipcClient.OpenIpcClient("InstallPipe");

                // Shortcut housekeeping has its own try, so an error here is logged and the run
                // continues.
                try
                {
                    // A null version means the utility was not found, which picks the delete
                    // branch below.
                    var bpuVersion = new EnvironmentManager(new FileLogger("EnvironmentManagerElevated.log")).GetInstalledSyranexPrintUtilityVersion();
                    if (bpuVersion != null)
                    {
                        // The shortcut is recreated only for the one version BpuShortcutMissing
                        // checks, only when the .lnk is absent, and only when -install is among
                        // the arguments.
                        if (BpuShortcutMissing(bpuVersion) && args.Length != 0)
                        {
                            if (args.Any(arg => arg.Equals("-install", StringComparison.OrdinalIgnoreCase)))
                            {
                                logger.Log(LogLevel.FiftyFive, "BPU shortcut is missing, creating it now...");
                                CreateBpuShortcut(logger);
                            }
                        }
                    }
                    else if (BpuShortcutExists())
                    {
                        // Deletes both the .lnk and its start menu folder. Directory.Delete is not
                        // recursive and throws if the folder holds other files, and the catch
                        // below logs that.
                        logger.Log(LogLevel.FiftyFive, "BPU shortcut is present but BPU isn't installed, deleting it now...");
                        DeleteBpuShortcut();
                    }
                }
                catch (Exception ex)
                {
                    logger.Log(LogLevel.FiftyFive, "Error: Exception Caught trying to create BPU shortcut. Message: " + ex.Message);
                    logger.Log(LogLevel.FiftyFive, "Continuing with Installation...");
                }


                com.Microsoft.Windows.ISystemProxy proxy = com.Microsoft.Windows.WindowsProxy.GetSystemProxy();
                // The config is always read from printerInformation\installerConfig.xml beside the
                // executable.
                string configXmlFilename = string.Format(@"{0}\printerInformation\installerConfig.xml", proxy.GetExecutablePath());

                InstallerConfig config = new InstallerConfig();
                // A read failure is only logged; the run continues with whatever the config holds.
                if (config.ReadConfigFile(configXmlFilename, logger))
                {
                    logger.Log(LogLevel.FiftyFive, string.Format("Success reading [{0}]!", configXmlFilename));
                }
                else
                {
                    logger.Log(LogLevel.FiftyFive, string.Format("Error reading [{0}]!", configXmlFilename));
                }

                List<string> driverConfigs = new List<string>();
                if (args.Length != 0)
                {
                    if (args.Any(arg => arg.StartsWith("-driver", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Only the first -driver argument is used, and its value is the text after
                        // the last '='. For example, -driver=a,b yields a and b, and -driver=ALL
                        // expands to every driver option in the config. Without any '=', the whole
                        // argument becomes the value.
                        string driversToInstall = args.Where(arg => arg.StartsWith("-driver", StringComparison.OrdinalIgnoreCase)).First().Split('=').Last();
                        if (driversToInstall.Equals("all", StringComparison.OrdinalIgnoreCase))
                        {
                            driverConfigs.AddRange(config.GetDriverOptions());
                        }
                        else
                        {
                            driverConfigs.AddRange(driversToInstall.Split(','));
                        }
                    }
                }

                // With no -driver switch the list is empty and neither uninstall nor install runs,
                // though -diagnostic still can.
                foreach (string driverOption in driverConfigs)
                {
                    // This must come first: UninstallProcess and InstallationProcess read the
                    // selected driver and its settings from this shared object.
                    config.SelectDriverConfig(driverOption);

                    // The library is initialised again for each driver, and its log file under the
                    // temp folder is set again each time.
                    DriverInstallUtil.InitInstallUtils(driverOption, "");

                    // Set Log File
                    DriverInstallUtil.SetLogFile(Path.Combine(Path.GetTempPath(), Program.driverInstallLibFilename), 20);

                    if (args.Length != 0)
                    {
                        // When both -uninstall and -install are present, each driver is
                        // uninstalled and then installed in the same pass.
                        if (args.Any(arg => arg.Equals("-uninstall", StringComparison.OrdinalIgnoreCase)))
                        {
                            // Process uninstall
                            UninstallProcess uninstallProcess = new UninstallProcess(logger, config, ipcClient);

                            returnValue = uninstallProcess.Uninstall();

                            if (returnValue != Program.Success)
                            {
                                logger.Log(LogLevel.FiftyFive, "Nonzero result from running the uninstallStep in elevated Installer Project: " + returnValue);
                                ipcClient.SendClientProcessFinished(false, returnValue, "Uninstall Error");
                                // Returning from inside the try still runs the finally block, but
                                // skips the remaining drivers, the diagnostic and the closing
                                // success log.
                                return returnValue;
                            }
                        }
                    }

                    if (args.Length != 0)
                    {
                        if (args.Any(arg => arg.Equals("-install", StringComparison.OrdinalIgnoreCase)))
                        {
                            // Process install
                            InstallationProcess installProcess = new InstallationProcess(logger, config, ipcClient);

                            returnValue = installProcess.OnRun();

                            if (returnValue != Program.Success)
                            {
                                logger.Log(LogLevel.FiftyFive, "Nonzero result from running the installStep in elevated Installer Project: " + returnValue);
                                ipcClient.SendClientProcessFinished(false, returnValue, "Install Error");
                                return returnValue;
                            }
                        }
                    }
                }

                if (args.Length != 0)
                {
                    if (args.Any(arg => arg.Equals("-diagnostic", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Initialised with empty strings, as the diagnostic runs once outside the
                        // per-driver loop.
                        DriverInstallUtil.InitInstallUtils("", "");

                        DiagnosticProcess diagnosticProcess = new DiagnosticProcess(logger);

                        returnValue = diagnosticProcess.RunDiagnostic();

                        if (returnValue != Program.Success)
                        {
                            logger.Log(LogLevel.FiftyFive, "Nonzero result from running the diagnosticStep in elevated Installer Project: " + returnValue);
                            ipcClient.SendClientProcessFinished(false, returnValue, "Diagnostic Error");
                            return returnValue;
                        }
                    }
                }

                // Reached only when no step failed and nothing threw.
                ipcClient.SendClientProcessFinished(true, Program.Success, "None");
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.FiftyFive, "Error: Exception Caught trying to run installation process. Message: " + ex.Message);
                returnValue = Program.Failure;
                // The null-conditional call covers an exception thrown while constructing the
                // client, when there is no client to notify.
                ipcClient?.SendClientProcessFinished(false, returnValue, "Install Exception");
            }
            finally
            {
                // Runs on every exit path, including early returns, before the pipe is closed.
                AnalyticsProxy.AddUserToFilePermissions((Path.Combine(AnalyticsProxy.GetNextGenProgramDataPath(), AnalyticsProxy.GuidFileName)));
                if (ipcClient != null) { ipcClient.CloseIpcClient(); }
            }

            logger.Log(LogLevel.FiftyFive, "Un/Installation success from the un/installationStep in elevated Installer Project");

            // After a caught exception this returns Failure, even when an earlier step succeeded.
            return returnValue;
        }

        /**
         *  checks if syranex print utility version is 2.2.0.503 and if the shortcut is missing. Both must be true.
         */
        static bool BpuShortcutMissing(Version syranexPrintUtilityVersionInstalled)
        {
            return ((syranexPrintUtilityVersionInstalled != null) && (syranexPrintUtilityVersionInstalled.ToString() == "2.2.0.503") && !BpuShortcutExists());
        }

        static void CreateBpuShortcut(FileLogger logger)
        {
            // Creates the folder under the all-users start menu when it is missing;
            // CreateDirectory also makes any missing parent folders.
            if (!System.IO.Directory.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility")))
            {
                logger.Log(LogLevel.FiftyFive, "Creating BPU start menu folder...");
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility"));
            }

            logger.Log(LogLevel.FiftyFive, "Creating BPU shortcut...");

            WshShell shell = new WshShell();
            // CreateShortcut on the COM shell object only prepares the .lnk; nothing is written
            // until Save below.
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility", "Syranex Print Utility.lnk" }));

            // %ProgramW6432% expands to the 64-bit Program Files folder even in a 32-bit process,
            // so the target is placed there.
            string programFilesLocation = Environment.ExpandEnvironmentVariables("%ProgramW6432%");

            shortcut.TargetPath = Path.Combine(programFilesLocation, "Syranex Corp\\Syranex Print Utility", "Syranex Print Utility.exe");
            shortcut.WorkingDirectory = Path.Combine(programFilesLocation, "Syranex Corp\\Syranex Print Utility");
            shortcut.Save();
        }

        static bool BpuShortcutExists()
        {
            // Only the existence of the .lnk file is checked; the folder is not.
            return System.IO.File.Exists(Path.Combine(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility", "Syranex Print Utility.lnk" }));
        }

        static void DeleteBpuShortcut()
        {
            System.IO.File.Delete(Path.Combine(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility", "Syranex Print Utility.lnk" }));
            // The .lnk is removed first so that the non-recursive folder delete can succeed when
            // the folder held only that file.
            System.IO.Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Syranex Corp", "Syranex Print Utility"));
        }
    }
}
