// Stands in for the Windows Script Host shell object (IWshRuntimeLibrary.WshShell): only CreateShortcut.
//
// A shortcut saved here is a plain text file at the shortcut's path with two lines,
//   TargetPath=<target>
//   WorkingDirectory=<working folder>
// where Windows writes a binary .lnk.
namespace IWshRuntimeLibrary
{
	using System;
	using System.IO;

	public class WshShell
	{
		/// <summary>
		/// A shortcut to be saved at the given path; nothing is written before Save.
		/// </summary>
		public object CreateShortcut(string pathLink)
		{
			return new WshShortcut(pathLink);
		}
	}

	// Stands in for IWshRuntimeLibrary.IWshShortcut: the target, the working folder and Save.
	public interface IWshShortcut
	{
		string TargetPath { get; set; }

		string WorkingDirectory { get; set; }

		void Save();
	}

	internal class WshShortcut : IWshShortcut
	{
		private readonly string fullName;

		public WshShortcut(string pathLink)
		{
			fullName = pathLink;
		}

		public string TargetPath { get; set; }

		public string WorkingDirectory { get; set; }

		public void Save()
		{
			File.WriteAllText(fullName, "TargetPath=" + TargetPath + Environment.NewLine + "WorkingDirectory=" + WorkingDirectory + Environment.NewLine);
		}
	}
}
