/*
 * Checks that InstallerConfig.ReadConfigFile returns false for a missing file and for truncated
 * XML, logs one Critical line naming each file, and keeps no driver options.
 */
using System.IO;
using WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml;
using Xunit;

namespace com.Tests
{
	public class InstallerConfigTests : StandInTest
	{
		private readonly InstallerConfig config = new InstallerConfig();
		private readonly ListLogger logger = new ListLogger();

		[Fact]
		public void AMissingOrUnreadableFileIsNotReadAndLogged()
		{
			string missing = Path.Combine(Folder, "missing.xml");
			// The XML breaks off mid-element, so it cannot be parsed.
			string broken = Write("broken.xml", "<InstallerConfig><DriverOption");

			Assert.False(config.ReadConfigFile(missing, logger));
			Assert.False(config.ReadConfigFile(broken, logger));
			// Each failure logs exactly one line, at Critical level, with the path in square
			// brackets.
			Assert.Collection(logger.Lines,
				line => Assert.StartsWith("Critical Cannot read installer config [" + missing + "]", line),
				line => Assert.StartsWith("Critical Cannot read installer config [" + broken + "]", line));
			Assert.Empty(config.GetDriverOptions());
		}
	}
}
