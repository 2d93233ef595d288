/*
 * Runs the helper end to end for each case. Run opens an IpcServer on InstallPipe, starts the
 * helper under mono with environment variables pointing into a per-test folder, waits for it to
 * exit and returns the progress and finished messages in arrival order. Tests compare those
 * messages with expected sequences and inspect files the helper left in the per-test folder and
 * the temp folder. A test may change helperFolder or windir before calling Run, which reads them
 * when it starts the process. The assembly attribute runs tests one at a time because they share
 * the pipe name and the temp logs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InterProcessCommunication;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using Xunit;

// Every run hosts the server on the one pipe name the helper connects to, InstallPipe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DriverInstallElevatedProcess.Tests
{
	/// <summary>
	/// Starts DriverInstallElevatedProcess.exe as the parent installer does: 003's server on
	/// InstallPipe, the helper under mono with its switches. Each test has its own folder for the
	/// stand-ins' state (WINDOWS_STANDIN), Mono's registry and the start menu (Mono's
	/// CommonStartMenu is empty, so the helper's current folder). The helper's temp folder (its logs
	/// and the diagnostic) stays the test process's: Mono keeps the named pipe there.
	/// </summary>
	public class HelperRunTests : IDisposable
	{
		/// <summary>
		/// The folder the test assembly was loaded from, which also holds the helper and its
		/// printerInformation files.
		/// </summary>
		static readonly string BinFolder = Path.GetDirectoryName(typeof(HelperRunTests).Assembly.Location);
		/// <summary>
		/// Five ".." steps climb from the test output folder to the folder that contains
		/// stubs/windows.
		/// </summary>
		static readonly string WindowsFolder = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", "..", "..", "..", "stubs", "windows"));
		/// <summary>
		/// Relative to the per-test folder, because the helper runs with that folder as its current
		/// folder.
		/// </summary>
		const string Shortcut = "Programs/Syranex Corp/Syranex Print Utility/Syranex Print Utility.lnk";

		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a folder
		/// of its own.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "DriverInstallElevatedProcess.Tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// AFailedInstallIsReportedWithTheProxysText points this at a copy of the helper.
		/// </summary>
		string helperFolder = BinFolder;
		/// <summary>
		/// AFailedWinUSBInstallEndsTheRun points this at a folder that does not exist.
		/// </summary>
		string windir = WindowsFolder;

		/// <summary>
		/// The logs and diagnostics folder live in the shared temp folder, so they are cleared
		/// first and each test reads only its own run.
		/// </summary>
		public HelperRunTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "standin"));
			foreach (string log in new[] { "SyranexCustomElevatedProcessLog.txt", "DriverInstallLib.log" })
			{
				File.Delete(Path.Combine(Path.GetTempPath(), log));
			}
			// Directory.Delete throws on a missing folder, hence the Exists check; File.Delete
			// above does not throw on a missing file.
			if (Directory.Exists(Path.Combine(Path.GetTempPath(), "SyranexDriverDiagnostics")))
			{
				Directory.Delete(Path.Combine(Path.GetTempPath(), "SyranexDriverDiagnostics"), true);
			}
		}

		public void Dispose()
		{
			// Recursive, so whatever the helper wrote under the per-test folder goes too.
			Directory.Delete(folder, true);
		}

		string PathOf(string name) => Path.Combine(folder, name);

		/// <summary>
		/// A missing file reads as "", which lets tests assert that the helper left no drivers.
		/// </summary>
		string Read(string name) => File.Exists(PathOf(name)) ? File.ReadAllText(PathOf(name)) : "";

		string ReadTemp(string name) => File.ReadAllText(Path.Combine(Path.GetTempPath(), name));

		/// <summary>
		/// Parent folders are made first, so "standin/Services/Syranex.DataAutomation" gets
		/// standin/Services before the file is written.
		/// </summary>
		void Write(string name, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
			File.WriteAllText(PathOf(name), text);
		}

		/// <summary>
		/// Builds the backslash path the tests expect, e.g. ("M610", "SyranexM610.inf") gives
		/// BinFolder\printerInformation\Drivers\M610\SyranexM610.inf.
		/// </summary>
		string Inf(string option, string file) => BinFolder + @"\printerInformation\Drivers\" + option + @"\" + file;

		/// <summary>
		/// Runs the helper to its end and gives what reached the server, one line a message.
		/// </summary>
		List<string> Run(string switches)
		{
			// The handlers and the final copy take the same lock, so the copy holds every message
			// added before it.
			var received = new List<string>();
			var server = new IpcServer(new FileLogger("DriverInstallElevatedProcess.Tests.log"));
			server.ProgressUpdate += (sender, e) => { lock (received) received.Add("progress " + e.Progress); };
			server.ClientProcessFinished += (sender, e) => { lock (received) received.Add(string.Format("finished {0} {1} {2}", e.Success, e.ErrorCode, e.ErrorMessage)); };
			// Opened before the helper starts, so the pipe exists when the helper connects.
			server.OpenIpcServer("InstallPipe");
			try
			{
				// The helper path is quoted so a space in it does not split the mono arguments.
				var start = new ProcessStartInfo("mono", "\"" + Path.Combine(helperFolder, "DriverInstallElevatedProcess.exe") + "\" " + switches)
				{
					UseShellExecute = false,
					WorkingDirectory = folder,
					RedirectStandardError = true
				};
				// Each location the helper uses is redirected into the per-test folder: state
				// under standin, the registry under registry, program files under ProgramFiles;
				// MONO_IOMAP=all has Mono ignore path case and accept backslashes.
				start.EnvironmentVariables["WINDOWS_STANDIN"] = PathOf("standin");
				start.EnvironmentVariables["windir"] = windir;
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				start.EnvironmentVariables["MONO_REGISTRY_PATH"] = PathOf("registry");
				start.EnvironmentVariables["ProgramW6432"] = PathOf("ProgramFiles");
				// Stderr is read to its end before WaitForExit, so a full stderr pipe cannot block
				// the helper.
				using (Process process = Process.Start(start))
				{
					// The last step, AnalyticsProxy.AddUserToFilePermissions, raises
					// PlatformNotSupportedException under Mono after the finished message.
					Assert.Contains("PlatformNotSupportedException", process.StandardError.ReadToEnd());
					process.WaitForExit();
				}
			}
			finally
			{
				// Runs even when the assertion throws, so the next test can open InstallPipe
				// again.
				server.CloseIpcServer();
			}
			lock (received) return received.ToList();
		}

		/// <summary>
		/// A successful install of one option: five progress steps, then finished with success,
		/// code 0 and message None.
		/// </summary>
		static readonly string[] Installed = { "progress 20", "progress 40", "progress 60", "progress 70", "progress 100", "finished True 0 None" };

		[Fact]
		public void InstallOnAFreshStateInstallsTheOption()
		{
			Assert.Equal(Installed, Run("-driver=M610 -install"));
			Assert.Equal("Syranex M610\tM610\t" + Inf("M610", "SyranexM610.inf") + "\n", Read("standin/InstalledDrivers.txt"));
			Assert.Contains("Install(" + Inf("M610", "SyranexM610.inf") + ") = 1", ReadTemp("DriverInstallLib.log"));
		}

		[Fact]
		public void InstallAgainUpdatesTheOption()
		{
			// The first run installs; the second must send the same messages, log Update rather
			// than Install and still leave one line.
			Run("-driver=M610 -install");
			Assert.Equal(Installed, Run("-driver=M610 -install"));
			Assert.Contains("Update(" + Inf("M610", "SyranexM610.inf") + ", ) = 1", ReadTemp("DriverInstallLib.log"));
			Assert.Single(File.ReadAllLines(PathOf("standin/InstalledDrivers.txt")));
		}

		[Fact]
		public void AllInstallsEveryOptionOfTheConfig()
		{
			List<string> received = Run("-driver=all -install");
			// One "progress 100" per option, three in all, with a single finished message at the
			// end.
			Assert.Equal(3, received.Count(message => message == "progress 100"));
			Assert.Equal("finished True 0 None", received.Last());
			Assert.Equal(new[] { "Syranex M610", "Syranex i3311", "Syranex S3700" }, File.ReadAllLines(PathOf("standin/InstalledDrivers.txt")).Select(line => line.Split('\t')[0]));
		}

		[Fact]
		public void UninstallStopsTheRunningServiceAndStartsItAgain()
		{
			Write("standin/InstalledDrivers.txt", "Syranex M610\tM610\tC:\\M610.inf\n");
			// The service state file says RUNNING; after uninstall it must read RUNNING again,
			// with the stop logged before the start.
			Write("standin/Services/Syranex.DataAutomation", "RUNNING\n");
			Assert.Equal(new[] { "progress 50", "finished True 0 None" }, Run("-driver=M610 -uninstall"));
			Assert.Equal("", Read("standin/InstalledDrivers.txt"));
			string log = ReadTemp("SyranexCustomElevatedProcessLog.txt");
			Assert.True(log.IndexOf("Stopping DataAutomation...") < log.IndexOf("Starting DataAutomation..."));
			Assert.Equal("RUNNING\n", Read("standin/Services/Syranex.DataAutomation"));
		}

		[Fact]
		public void UninstallThenInstallReinstallsTheOption()
		{
			Write("standin/InstalledDrivers.txt", "Syranex M610\tM610\tC:\\M610.inf\n");
			// The uninstall's progress 50 comes first, then the full install sequence, and the log
			// shows the uninstall before the install begins.
			Assert.Equal(new[] { "progress 50" }.Concat(Installed), Run("-driver=M610 -uninstall -install"));
			string log = ReadTemp("DriverInstallLib.log");
			Assert.True(log.IndexOf("Uninstall(Syranex M610, ) = 1") < log.IndexOf("GetInstallationState() = 0"));
			Assert.StartsWith("Syranex M610\tM610\t" + BinFolder, Read("standin/InstalledDrivers.txt"));
		}

		[Fact]
		public void DiagnosticWritesTheInstalledDriversIntoTheTempFolder()
		{
			Write("standin/InstalledDrivers.txt", "Syranex M610\tM610\tC:\\M610.inf\n");
			Assert.Equal(new[] { "finished True 0 None" }, Run("-diagnostic"));
			Assert.Contains("Syranex M610\tM610\tC:\\M610.inf", ReadTemp("SyranexDriverDiagnostics/DriverInstallDiagnostic.txt"));
		}

		[Fact]
		public void WinUSBGoesThroughPnpUtilWhenItsServiceKeyIsMissing()
		{
			// Without a winusb registry key the helper adds SyranexWinUSB.inf, which lands as
			// oem0.inf in DriverStore.
			Assert.Equal(Installed, Run("-driver=i3311 -install"));
			Assert.Equal(File.ReadAllText(Path.Combine(BinFolder, "printerInformation", "WinUSB", "SyranexWinUSB.inf")), Read("standin/DriverStore/oem0.inf"));
		}

		[Fact]
		public void WinUSBIsNotAddedAgainWhenItsServiceKeyExists()
		{
			// Mono keeps a registry key as a folder, its name in lower case.
			Directory.CreateDirectory(PathOf("registry/LocalMachine/system/currentcontrolset/services/winusb"));
			Assert.Equal(Installed, Run("-driver=i3311 -install"));
			Assert.False(Directory.Exists(PathOf("standin/DriverStore")));
		}

		[Fact]
		public void AFailedWinUSBInstallEndsTheRun()
		{
			windir = PathOf("NoWindows");
			// Two finished messages arrive: the WinUSB failure with code 1, then the overall
			// install error with -1.
			Assert.Equal(new[] { "progress 20", "progress 40", "finished False 1 Failed to install WinUSB.", "finished False -1 Install Error" }, Run("-driver=i3311 -install"));
			Assert.Equal("", Read("standin/InstalledDrivers.txt"));
		}

		[Fact]
		public void AnInstalledLegacyDriverIsRemovedFirst()
		{
			// A driver under the older name SyranexS3700 must be uninstalled together with its dll
			// before the new S3700 line is written.
			Write("standin/InstalledDrivers.txt", "SyranexS3700\tS3700-legacy\tC:\\S3700.inf\n");
			Assert.Equal(Installed, Run("-driver=S3700 -install"));
			Assert.Contains("Uninstall(SyranexS3700, SyranexS3700LM.dll) = 1", ReadTemp("DriverInstallLib.log"));
			Assert.StartsWith("Syranex S3700\tS3700\t", Read("standin/InstalledDrivers.txt"));
			Assert.Single(File.ReadAllLines(PathOf("standin/InstalledDrivers.txt")));
		}

		[Fact]
		public void InstallCreatesTheShortcutOfPrintUtility2_2_0_503()
		{
			Write("standin/InstalledProducts.txt", "{E939FEA0-92A5-47C2-81A7-96E3A110FB71}\t{0D7A6B42-0000-4000-8000-000000000001}\t2.2.0.503\t/opt/pu\n");
			Run("-driver=M610 -install");
			// The mixed slashes are exactly what the shortcut file is expected to hold, written as
			// the two lines WshShortcut.Save produces.
			string target = PathOf("ProgramFiles") + @"/Syranex Corp\Syranex Print Utility";
			Assert.Equal("TargetPath=" + target + "/Syranex Print Utility.exe\nWorkingDirectory=" + target + "\n", Read(Shortcut));
		}

		[Fact]
		public void TheShortcutIsDeletedWhenNoPrintUtilityIsInstalled()
		{
			Write(Shortcut, "TargetPath=x\n");
			Run("-diagnostic");
			Assert.False(Directory.Exists(Path.GetDirectoryName(PathOf(Shortcut))));
		}

		[Fact]
		public void AFailedInstallIsReportedWithTheProxysText()
		{
			// A copy of the helper whose M610 driver package is missing.
			helperFolder = PathOf("helper");
			// Every file under BinFolder is copied, its path rewritten by replacing the BinFolder
			// prefix with helperFolder.
			foreach (string file in Directory.GetFiles(BinFolder, "*", SearchOption.AllDirectories))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(BinFolder, helperFolder)));
				File.Copy(file, file.Replace(BinFolder, helperFolder));
			}
			File.Delete(Path.Combine(helperFolder, "printerInformation", "Drivers", "M610", "SyranexM610.inf"));
			// The proxy has no last error here, so the text arrives empty.
			Assert.Equal(new[] { "progress 20", "progress 40", "progress 60", "progress 70", "finished False 0 ", "finished False -1 Install Error" }, Run("-driver=M610 -install"));
			Assert.Contains("Install(" + helperFolder + @"\printerInformation\Drivers\M610\SyranexM610.inf) = 0", ReadTemp("DriverInstallLib.log"));
		}

		[Fact]
		public void AnUnknownOptionEndsInTheInstallException()
		{
			// M999 gets as far as progress 40 before the exception, and nothing is installed.
			Assert.Equal(new[] { "progress 20", "progress 40", "finished False -1 Install Exception" }, Run("-driver=M999 -install"));
			Assert.Equal("", Read("standin/InstalledDrivers.txt"));
			// An option installed before the unknown one does not turn the exception into a success code.
			Assert.Equal(Installed.Take(5).Concat(new[] { "progress 20", "progress 40", "finished False -1 Install Exception" }), Run("-driver=M610,M999 -install"));
		}
	}
}
