using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InterProcessCommunication;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace InstallerHost
{
	/// <summary>
	/// Plays the parent installer: hosts the pipe server, starts the elevated helper with the switches
	/// given here, prints what the helper reports and exits with the helper's exit code.
	/// </summary>
	class Program
	{
		/// <summary>
		/// Where the helper's build puts it, from the repository root.
		/// </summary>
		const String HelperPath = "001_DriverInstallElevatedProcess/bin/Release/net48/DriverInstallElevatedProcess.exe";

		static int Main(string[] args)
		{
			String helper = Path.GetFullPath(HelperPath);
			if (!File.Exists(helper))
			{
				Console.Error.WriteLine("DriverInstallElevatedProcess.exe not found: " + helper + " (build 001 first, run from the repository root)");
				return 1;
			}

			// Only the helper's own switches are passed on.
			String switches = String.Join(" ", args.Where(arg =>
				arg.Equals(Arguments.Install, StringComparison.OrdinalIgnoreCase) ||
				arg.Equals(Arguments.Uninstall, StringComparison.OrdinalIgnoreCase) ||
				arg.Equals(Arguments.Diagnostic, StringComparison.OrdinalIgnoreCase) ||
				arg.StartsWith(Arguments.Driver + "=", StringComparison.OrdinalIgnoreCase)));

			IpcServer server = new IpcServer(new FileLogger("InstallerHostLog.txt"));
			server.ProgressUpdate += (sender, e) => Console.WriteLine("progress {0}% (step {1})", e.Progress, e.Step);
			server.ClientProcessFinished += (sender, e) => Console.WriteLine("finished: success={0} code={1} message={2}", e.Success, e.ErrorCode, e.ErrorMessage);
			server.AnalyticsUpdate += (sender, e) => Console.WriteLine("analytics: " + e.AnalyticsData);
			server.OpenIpcServer("InstallPipe");

			// Outside Windows the helper is a Mono program and is started through mono.
			ProcessStartInfo start = Environment.OSVersion.Platform == PlatformID.Win32NT
				? new ProcessStartInfo(helper, switches)
				: new ProcessStartInfo("mono", "\"" + helper + "\" " + switches);
			start.UseShellExecute = false;
			Console.WriteLine("starting " + start.FileName + " " + start.Arguments);
			using (Process process = Process.Start(start))
			{
				process.WaitForExit();
				server.CloseIpcServer();
				Console.WriteLine("helper exited with " + process.ExitCode);
				return process.ExitCode;
			}
		}
	}
}
