using System;
using System.Diagnostics;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace DriverInstallElevatedProcess.Utility
{
    /// <summary>
    /// Runs the command line tools of the Windows system folder; callers build the executable path
    /// from windowsDir and systemFolder.
    /// </summary>
    class CmdUtil
    {
        public static readonly string windowsDir = Environment.GetEnvironmentVariable("windir");

        public const string systemFolder = "System32";

        // Runs the executable and gives its exit code, or -1 when it could not be started
        public static int runCommand(string executable, string parameters, ILogger logger = null)
        {
            try
            {
                using (Process process = startProcess(executable, parameters, logger))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (logger != null)
                    {
                        logger.Log(LogLevel.Verbose, output);
                    }
                    return process.ExitCode;
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Log(LogLevel.FiftyFive, e.Message);
                }
                return -1;
            }
        }

        // Runs the executable and gives its standard output, or null when it could not be started
        public static string getCommandOutput(string executable, string parameters, ILogger logger = null)
        {
            try
            {
                using (Process process = startProcess(executable, parameters, logger))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output;
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Log(LogLevel.FiftyFive, e.Message);
                }
                return null;
            }
        }

        static Process startProcess(string executable, string parameters, ILogger logger)
        {
            if (logger != null)
            {
                logger.Log(LogLevel.Verbose, "Running: " + executable + " " + parameters);
            }
            // Callers quote the executable for the command line; the process is started by the
            // bare file name.
            ProcessStartInfo startInfo = new ProcessStartInfo(executable.Trim('"'), parameters)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            };
            return Process.Start(startInfo);
        }
    }
}
