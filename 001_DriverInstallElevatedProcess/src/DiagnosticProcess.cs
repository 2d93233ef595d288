/*
 * Runs the install library's diagnostic step with a fixed subfolder of the user's temp directory
 * as its output location, and turns the library's boolean result into Program.Success or
 * Program.Failure.
 */
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using DriverInstallElevatedProcess.Utility;
using System.IO;

namespace DriverInstallElevatedProcess
{
    class DiagnosticProcess
    {
        ILogger Logger;

        public DiagnosticProcess(ILogger logger)
        {
            Logger = logger;
        }

        public int RunDiagnostic()
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), "SyranexDriverDiagnostics");
            // CreateDirectory leaves an existing folder as it is, so reruns write into the same
            // place.
            Directory.CreateDirectory(tempFolder);
            Logger.Log(LogLevel.Limit, "Starting diagnostic process...");

            if (!DriverInstallUtil.Diagnostic(tempFolder))
            {
                Logger.Log(LogLevel.Limit, "Diagnostic process failed.");
                return Program.Failure;
            }

            Logger.Log(LogLevel.Limit, "Ending diagnostic process...");
            return Program.Success;
        }
    }
}
