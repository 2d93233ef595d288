using System;
using System.Collections.Generic;
using System.IO;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using Xunit;

// The stand-ins' folder and Mono's registry path are process-wide environment variables.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.Tests
{
	/// <summary>
	/// Gives each test a fresh WINDOWS_STANDIN folder; Mono reads MONO_REGISTRY_PATH once per
	/// process, so the registry is one temp folder for the whole run (or the one already set, as
	/// another test assembly of the run may have set it).
	/// </summary>
	public abstract class StandInTest : IDisposable
	{
		private static readonly string RunFolder = Path.Combine(Path.GetTempPath(), "com.Tests-" + Guid.NewGuid().ToString("N"));

		static StandInTest()
		{
			if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(RunFolder, "registry"));
			}
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(RunFolder, true);
		}

		protected readonly string Folder = Path.Combine(RunFolder, Guid.NewGuid().ToString("N"));

		protected StandInTest()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("WINDOWS_STANDIN", Folder);
		}

		/// <summary>
		/// Writes a file of the stand-ins' state, one line each.
		/// </summary>
		protected string Write(string name, params string[] lines)
		{
			string path = Path.Combine(Folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, lines);
			return path;
		}

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}
	}

	public class ListLogger : ILogger
	{
		public readonly List<string> Lines = new List<string>();

		public void Log(LogLevel level, string message)
		{
			Lines.Add(level + " " + message);
		}
	}
}
