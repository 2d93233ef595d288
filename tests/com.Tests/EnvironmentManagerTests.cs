using System;
using Microsoft.Win32;
using WindowsServices;
using Xunit;

namespace com.Tests
{
	public class EnvironmentManagerTests : StandInTest
	{
		/// <summary>
		/// The 32-bit view of the Uninstall key, under which the bundles are registered.
		/// </summary>
		private const string Uninstall = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
		private const string J7300DriverUpgradeCode = "{6545D604-C00B-41A3-85CF-6A2D37214F79}";
		/// <summary>
		/// One manager per test instance, which matters for the J7300 value it remembers.
		/// </summary>
		private readonly EnvironmentManager manager = new EnvironmentManager(new ListLogger());

		/// <summary>
		/// A null code writes no BundleUpgradeCode value, a string array is stored as a
		/// multi-string, and a plain string is stored as a string.
		/// </summary>
		private static void AddBundle(string subkey, object upgradeCode, string version)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Uninstall + subkey))
			{
				if (upgradeCode != null)
				{
					key.SetValue("BundleUpgradeCode", upgradeCode);
				}
				key.SetValue("BundleVersion", version);
			}
		}

		[Fact]
		public void DriverBundleVersionIsFoundByItsUpgradeCode()
		{
			// A new code per test, also used in the subkey names, keeps this test's bundles apart
			// from those of earlier tests in the shared registry.
			string code = Guid.NewGuid().ToString("B");
			AddBundle("NoCode" + code, null, "8.8.8.8");
			AddBundle("Other" + code, new[] { Guid.NewGuid().ToString("B") }, "9.9.9.9");
			// The stored code is upper-cased while the query uses the original case, so the match
			// ignores case; the bundles with no code or another code are passed over.
			AddBundle("Bundle" + code, new[] { code.ToUpperInvariant() }, "3.1.4.1");

			Assert.Equal(new Version(3, 1, 4, 1), manager.GetInstalledDriverBundleVersion(code));
		}

		[Fact]
		public void AnUpgradeCodeStoredAsAPlainStringOrAnEmptyCodeFindsNothing()
		{
			string code = Guid.NewGuid().ToString("B");
			// The same code stored as a plain string is not matched, because only a multi-string
			// value is read as an upgrade code.
			AddBundle("Plain" + code, code, "3.1.4.1");

			Assert.Null(manager.GetInstalledDriverBundleVersion(code));
			Assert.Null(manager.GetInstalledDriverBundleVersion(""));
		}

		[Fact]
		public void J7300VersionIsRememberedOnceFound()
		{
			AddBundle("J7300", new[] { J7300DriverUpgradeCode }, "5.0.0.12");
			Assert.Equal(new Version(5, 0, 0, 12), manager.GetInstalledJ7300DriverVersion());

			// The bundle is removed, yet the same manager still returns the version it found
			// before, while a new manager finds nothing.
			Registry.LocalMachine.DeleteSubKeyTree(Uninstall + "J7300");

			Assert.Equal(new Version(5, 0, 0, 12), manager.GetInstalledJ7300DriverVersion());
			Assert.Null(new EnvironmentManager(new ListLogger()).GetInstalledJ7300DriverVersion());
		}

		[Fact]
		public void BonjourIsFoundByItsKey()
		{
			// The key must be absent when the test starts, and finally removes it so later tests
			// start without it.
			Assert.False(manager.IsBonjourInstalled);

			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Apple Inc.\Bonjour").Close();
			try
			{
				Assert.True(manager.IsBonjourInstalled);
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Apple Inc.\Bonjour");
			}
		}

		[Fact]
		public void InstalledProductsAreLookedUpThroughMsi()
		{
			// Each line holds two braced codes, a version and an install path, separated by tabs;
			// the accented path checks that the text is read without loss.
			Write("InstalledProducts.txt",
				"{E939FEA0-92A5-47C2-81A7-96E3A110FB71}\t{0D7A6B42-0000-4000-8000-000000000001}\t2.2.0.503\t/opt/Print Utilité",
				"{48075EBF-66FD-464E-9F87-340E217A69B4}\t{0D7A6B42-0000-4000-8000-000000000002}\t1.4.7\t/opt/Service");

			Assert.Equal(new Version(2, 2, 0, 503), manager.GetInstalledSyranexPrintUtilityVersion());
			Assert.Equal("/opt/Print Utilité", manager.SyranexPrintUtilityInstallPath());
			// A three-part version stays three-part, since Version equality also compares the
			// unset revision.
			Assert.Equal(new Version(1, 4, 7), manager.GetInstalledSyranexCommunicationServiceVersion());
		}

		[Fact]
		public void ProductsNotInstalledGiveNull()
		{
			// Only the other product is listed, so both lookups for the missing product give null.
			Write("InstalledProducts.txt", "{48075EBF-66FD-464E-9F87-340E217A69B4}\t{0D7A6B42-0000-4000-8000-000000000002}\t1.4.7\t/opt/Service");

			Assert.Null(manager.GetInstalledSyranexPrintUtilityVersion());
			Assert.Null(manager.SyranexPrintUtilityInstallPath());
		}
	}
}
