using System.IO;
using WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml;
using Xunit;

namespace com.Tests
{
	public class InstallerConfigTests : StandInTest
	{
		private readonly InstallerConfig config = new InstallerConfig();
		private readonly ListLogger logger = new ListLogger();

		private string ConfigFile()
		{
			return Write("installerConfig.xml",
				"<InstallerConfig>",
				"  <DriverOption name=\"M410\"><DriverName>Syranex M410</DriverName><RequiresWinUSB>true</RequiresWinUSB><DriverDir>drivers</DriverDir><InfFile>m410.inf</InfFile></DriverOption>",
				"  <DriverOption name=\"C1\"><DriverName>Syranex C1</DriverName><RequiresWinUSB>false</RequiresWinUSB><LegacyDriverName>Old C1</LegacyDriverName></DriverOption>",
				"</InstallerConfig>");
		}

		[Fact]
		public void AMissingOrUnreadableFileIsNotReadAndLogged()
		{
			string missing = Path.Combine(Folder, "missing.xml");
			string broken = Write("broken.xml", "<InstallerConfig><DriverOption");

			Assert.False(config.ReadConfigFile(missing, logger));
			Assert.False(config.ReadConfigFile(broken, logger));
			Assert.Collection(logger.Lines,
				line => Assert.StartsWith("Critical Cannot read installer config [" + missing + "]", line),
				line => Assert.StartsWith("Critical Cannot read installer config [" + broken + "]", line));
			Assert.Empty(config.GetDriverOptions());
		}

		[Fact]
		public void DriverOptionsNameEveryOption()
		{
			Assert.True(config.ReadConfigFile(ConfigFile(), logger));

			Assert.Equal(new[] { "M410", "C1" }, config.GetDriverOptions());
		}

		[Fact]
		public void SelectedOptionGivesItsValuesAndNullForAKeyItLacks()
		{
			config.ReadConfigFile(ConfigFile(), logger);

			config.SelectDriverConfig("C1");

			Assert.Equal("Syranex C1", config.GetSelectedDriver());
			Assert.Equal("false", config.GetDriverConfigStringValue("RequiresWinUSB"));
			Assert.Equal("Old C1", config.GetDriverConfigStringValue("LegacyDriverName"));
			Assert.Null(config.GetDriverConfigStringValue("InfFile"));
		}
	}
}
