using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.Microsoft.Windows;
using Xunit;

namespace com.Tests
{
	public class SystemProxyTests : StandInTest
	{
		/// <summary>
		/// Only ports with this description count as standard TCP/IP ports; it is appended to a
		/// line after its other fields.
		/// </summary>
		private const string Standard = "\tDescription=Standard TCP/IP Port";
		private readonly ISystemProxy proxy = WindowsProxy.GetSystemProxy();
		private readonly List<string> log = new List<string>();

		/// <summary>
		/// Writes a minimal INF whose only driver data is the DriverVer line.
		/// </summary>
		private string Inf(string name, string driverVer)
		{
			return Write(name, "[Version]", "Signature=\"$Windows NT$\"", "DriverVer=" + driverVer);
		}

		[Fact]
		public void ExecutablePathIsTheLibrarysFolder()
		{
			Assert.Equal(Path.GetDirectoryName(typeof(WindowsProxy).Assembly.Location), proxy.GetExecutablePath());
		}

		[Fact]
		public void ScanForDevicesParsesEveryUsbHub()
		{
			// The vendor and product IDs are read as hex from VID_ and PID_, and the serial number
			// is whatever follows the last backslash.
			Write(@"WMI/Win32_USBHub.txt",
				@"DeviceID=USB\VID_1A2B&PID_0003\X1" + "\tName=USB Printing Support\tClassCode=7\tSubclassCode=1",
				@"DeviceID=USB\ROOT_HUB30\4&1D3E" + "\tName=USB Root Hub");

			IList<IUsbDevice> devices = proxy.ScanForDevices();

			Assert.Equal(2, devices.Count);
			Assert.Equal(new object[] { "USB Printing Support", 0x1A2B, 3, "X1", true, 7, 1 }, new object[] { devices[0].Name, devices[0].VendorId, devices[0].ProductId, devices[0].SerialNumber, devices[0].HasSerialNumber, devices[0].ClassCode, devices[0].SubClassCode });
			// A root hub's DeviceID carries no VID or PID, so it is still listed, but with zero
			// IDs and no serial number.
			Assert.Equal(new object[] { 0, 0, false }, new object[] { devices[1].VendorId, devices[1].ProductId, devices[1].HasSerialNumber });
		}

		[Fact]
		public void ScanForDevicesOfAVendorIdKeepsOnlyThatVendorsHubs()
		{
			Write(@"WMI/Win32_USBHub.txt",
				@"DeviceID=USB\VID_1A2B&PID_0003\X1",
				@"DeviceID=USB\VID_0BDA&PID_0003\X2",
				@"DeviceID=USB\VID_1A2B&PID_0010\X3",
				@"DeviceID=USB\ROOT_HUB30\4&1D3E");

			// Filtering by vendor ID keeps the two matching hubs in file order and drops the other
			// vendor's hub and the root hub.
			Assert.Equal(new[] { "X1", "X3" }, proxy.ScanForDevices(0x1A2B).Select(d => d.SerialNumber));
		}

		[Fact]
		public void CheckIfDriverExistsFindsAPrinterOfThatExactName()
		{
			Write(@"WMI/Win32_Printer.txt", "Name=Office\tDeviceID=Office\tDriverName=Model X\tPortName=IP_127.0.0.1");

			Assert.True(proxy.CheckIfDriverExists("Office"));
			// The name must match exactly, including case.
			Assert.False(proxy.CheckIfDriverExists("office"));
		}

		[Fact]
		public void InstalledTCPPortsHaveHostAndPortNumber()
		{
			Write(@"WMI/Win32_TCPIPPrinterPort.txt", "Name=IP_127.0.0.1\tHostAddress=127.0.0.1\tPortNumber=9101" + Standard);

			IPortInfo port = proxy.GetInstalledTCPPorts().Single();

			// The port number is read as a uint.
			Assert.Equal(new object[] { "IP_127.0.0.1", "127.0.0.1", 9101u }, new object[] { port.PortName, port.HostName, port.PortNumber });
		}

		[Fact]
		public void PortsThatAreNotStandardTCPIPPortsAreSkipped()
		{
			Write(@"WMI/Win32_TCPIPPrinterPort.txt",
				"Name=LPR_127.0.0.2\tHostAddress=127.0.0.2\tPortNumber=515\tDescription=LPR Port",
				"Name=IP_127.0.0.1\tHostAddress=127.0.0.1\tPortNumber=9100" + Standard);

			Assert.Equal(new[] { "IP_127.0.0.1" }, proxy.GetInstalledTCPPorts().Select(p => p.PortName));
		}

		[Fact]
		public void AddedTCPIPPortIsListedAsAStandardPortOn9100()
		{
			// An added port is given the standard description and port 9100, so it appears in the
			// TCP port list.
			Assert.True(proxy.AddTCPIPPrinterPort("IP_127.0.0.1", "127.0.0.1"));

			IPortInfo port = proxy.GetInstalledTCPPorts().Single();
			Assert.Equal(new object[] { "IP_127.0.0.1", "127.0.0.1", 9100u }, new object[] { port.PortName, port.HostName, port.PortNumber });
		}

		[Fact]
		public void CreatedPrinterIsListed()
		{
			// printui leaves a nonzero last error here (no printer was listed before), yet it succeeds.
			Assert.True(proxy.CreatePrinter("Office Printer", "Model X", "IP_127.0.0.1", log.Add));

			Assert.True(proxy.CheckIfDriverExists("Office Printer"));
			// The message shows the printui arguments: /b for the name, /r for the port and /m for
			// the driver.
			Assert.Equal(new[] { "Executing PrintUIEntryW with command: /if /b \"Office Printer\" /r \"IP_127.0.0.1\" /m \"Model X\" " }, log);
		}

		[Fact]
		public void CreatePrinterFailsWithoutANameOrWhenPrintUIFails()
		{
			// Creates the printer first, so a second one with the same name fails.
			proxy.CreatePrinter("Office", "Model X", "IP_127.0.0.1");

			Assert.False(proxy.CreatePrinter("", "Model X", "IP_127.0.0.1", log.Add));
			Assert.False(proxy.CreatePrinter("Office", "Model X", "IP_127.0.0.1", log.Add));
			// log[0] comes from the empty-name call, and log[2] is the error of the duplicate
			// call; the entry between them is skipped.
			Assert.Equal("Failed to create printer: printerName is null or empty.", log[0]);
			Assert.Equal("PrintUIEntryW returned error code: 1802 when trying to create printer.", log[2]);
		}

		[Fact]
		public void FindExistingPrinterLooksForTheDriverOnTheHostsPorts()
		{
			Write(@"WMI/Win32_TCPIPPrinterPort.txt",
				"Name=Lab's port\tHostAddress=127.0.0.1" + Standard,
				"Name=IP_127.0.0.2\tHostAddress=127.0.0.2" + Standard);
			Write(@"WMI/Win32_Printer.txt",
				"Name=Lab\tDeviceID=Lab\tDriverName=Model X\tPortName=Lab's port",
				"Name=Other\tDeviceID=Other\tDriverName=Model Y\tPortName=IP_127.0.0.2");

			// The driver name matches without regard to case, and the port is found through its
			// host address, not through its name.
			Assert.True(proxy.FindExistingPrinter("model x", "127.0.0.1"));
			Assert.False(proxy.FindExistingPrinter("Model Y", "127.0.0.1"));
			Assert.False(proxy.FindExistingPrinter("Model X", "127.0.0.3"));
		}

		[Fact]
		public void InstallDriverCopiesTheInfIntoTheDriverStore()
		{
			string inf = Inf("m410.inf", "01/02/2026,1.0.0.0");

			// 0 means success, and the first INF is stored as oem0.inf.
			Assert.Equal(0, proxy.InstallDriver(inf));

			Assert.Equal(File.ReadAllText(inf), File.ReadAllText(Path.Combine(Folder, "DriverStore", "oem0.inf")));
			Assert.Equal("SetupCopyOEMInf: Dest value []", proxy.GetLastError());
		}

		[Fact]
		public void FailedInstallGivesTheErrorCodeAndText()
		{
			string inf = Inf("m410.inf", "01/02/2026,1.0.0.0");
			proxy.InstallDriver(inf);
			// The size reported on failure is the stored file's full path length plus one.
			int storedNameSize = Path.Combine(Folder, "DriverStore", "oem0.inf").Length + 1;

			// Installing the same INF again fails with 80 and reports that size, while a missing
			// INF gives 2 with size 0.
			Assert.Equal(80, proxy.InstallDriver(inf));
			Assert.Equal("SetupCopyOEMInf: Failed! Size: " + storedNameSize, proxy.GetLastError());
			Assert.Equal(2, proxy.InstallDriver(Path.Combine(Folder, "missing.inf")));
			Assert.Equal("SetupCopyOEMInf: Failed! Size: 0", proxy.GetLastError());
		}

		[Fact]
		public void CopyInstallDriverKeepsAStoredInf()
		{
			proxy.InstallDriver(Inf("m410.inf", "01/02/2026,1.0.0.0"));

			// Copy-installing an INF that is already stored succeeds without storing a second
			// copy.
			Assert.Equal(0, proxy.CopyInstallDriver(Path.Combine(Folder, "m410.inf")));

			Assert.Equal(new[] { "oem0.inf" }, Directory.GetFiles(Path.Combine(Folder, "DriverStore")).Select(Path.GetFileName).OrderBy(n => n));
		}

		[Fact]
		public void UninstallDriverRemovesTheStoredInfAndFailsWhenItIsGone()
		{
			proxy.InstallDriver(Inf("m410.inf", "01/02/2026,1.0.0.0"));

			// Uninstalling deletes the stored file, so a second uninstall of the same name fails
			// with 2.
			Assert.Equal(0, proxy.UninstallDriver("oem0.inf"));
			Assert.Equal("SetupUninstallOEMInf [oem0.inf]. Success.", proxy.GetLastError());
			Assert.False(File.Exists(Path.Combine(Folder, "DriverStore", "oem0.inf")));
			Assert.Equal(2, proxy.UninstallDriver("oem0.inf"));
			Assert.Equal("SetupUninstallOEMInf: Failed! Inf: oem0.inf.", proxy.GetLastError());
		}
	}
}
