using System;
using System.IO;
using com.Microsoft.Windows;
using WindowsServices;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace ComExample
{
    /// <summary>
    /// Uses 005 on the machine state of the folder WINDOWS_STANDIN names and prints what it finds:
    /// ComExample.exe &lt;vendor id, hex&gt; &lt;printer driver .inf&gt;
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Base 16 parsing turns "1A2B" into 6699; with fewer than two arguments the args
            // indexing throws before anything is printed.
            int vendorId = Convert.ToInt32(args[0], 16);
            // A relative .inf path is resolved against the current folder, so the proxy receives
            // an absolute path.
            string infPath = Path.GetFullPath(args[1]);

            EnvironmentManager environment = new EnvironmentManager(new FileLogger("ComExample.log"));
            Console.WriteLine($"Program files: {environment.ProgramFilesPath}, x86: {environment.ProgramFilesX86Path}");
            Console.WriteLine($"64-bit process: {environment.Is64BitProcess}, 64-bit OS: {environment.Is64BitOperatingSystem}");
            Console.WriteLine($"Bonjour installed: {environment.IsBonjourInstalled}");
            // A null version turns the ?. chain into null, and ?? then prints "not installed".
            Console.WriteLine($"J7300 driver bundle: {environment.GetInstalledJ7300DriverVersion()?.ToString() ?? "not installed"}");
            Console.WriteLine($"Print utility: {environment.GetInstalledSyranexPrintUtilityVersion()?.ToString() ?? "not installed"} in {environment.SyranexPrintUtilityInstallPath()}");
            Console.WriteLine($"Communication service: {environment.GetInstalledSyranexCommunicationServiceVersion()?.ToString() ?? "not installed"}");

            ISystemProxy proxy = WindowsProxy.GetSystemProxy();
            Console.WriteLine($"Administrator: {proxy.IsAdministrator()}, console attached: {proxy.EnableConsoleOutput()}");
            foreach (IUsbDevice device in proxy.ScanForDevices(vendorId))
            {
                // The :X4 format prints ids as four hex digits, so 6699 shows as 1A2B.
                Console.WriteLine($"USB device of vendor {vendorId:X4}: {device.Name}, product {device.ProductId:X4}, serial {device.SerialNumber}");
            }

            // Console.WriteLine goes in as a delegate, so any text the proxy passes to it is
            // printed.
            Console.WriteLine($"Port added: {proxy.AddTCPIPPrinterPort("IP_127.0.0.1", "127.0.0.1", Console.WriteLine)}");
            foreach (IPortInfo port in proxy.GetInstalledTCPPorts())
            {
                Console.WriteLine($"TCP/IP port {port.PortName}: {port.HostName}, port {port.PortNumber}");
            }
            Console.WriteLine($"Printer created: {proxy.CreatePrinter("Example Printer", "Example Driver", "IP_127.0.0.1", Console.WriteLine)}");
            Console.WriteLine($"Printer exists: {proxy.CheckIfDriverExists("Example Printer")}");
            Console.WriteLine($"Printer with Example Driver on 127.0.0.1: {proxy.FindExistingPrinter("Example Driver", "127.0.0.1", Console.WriteLine)}");

            // Interpolation runs left to right, so GetLastError is read after that InstallDriver
            // call and reports it.
            Console.WriteLine($"Install {infPath}: {proxy.InstallDriver(infPath)}, {proxy.GetLastError()}");
            Console.WriteLine($"Install again: {proxy.InstallDriver(infPath)}, {proxy.GetLastError()}");
            // If WINDOWS_STANDIN is unset, Path.Combine receives null and throws; a missing
            // DriverStore folder makes GetFiles throw.
            foreach (string stored in Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("WINDOWS_STANDIN"), "DriverStore")))
            {
                // Only the file name, such as oem0.inf, is passed to UninstallDriver, not the full
                // path.
                string oemName = Path.GetFileName(stored);
                Console.WriteLine($"Uninstall {oemName}: {proxy.UninstallDriver(oemName)}, {proxy.GetLastError()}");
            }
        }
    }
}
