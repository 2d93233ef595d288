/*
 * Holds the command-line switch strings -install, -uninstall, -driver and -diagnostic, plus the
 * value all, as constants.
 */
using System;

namespace InterProcessCommunication
{
	public static class Arguments
	{
		public const String Install = "-install";
		public const String Uninstall = "-uninstall";
		public const String Driver = "-driver";
		public const String Diagnostic = "-diagnostic";
		public const String AllDrivers = "all";
	}
}
