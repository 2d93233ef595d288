/*
 * Defines the operating system operations the installer uses: privilege and path queries, driver
 * INF install and uninstall, USB and printer lookups, and TCP/IP port and printer creation.
 * WindowsProxy.GetSystemProxy returns one shared Win7SystemProxy for it.
 */
using System;
using System.Collections.Generic;

namespace com.Microsoft.Windows
{
    /// <summary>
    /// Operating system services used by the installer
    /// </summary>
    public interface ISystemProxy
    {
        bool IsAdministrator();

        string GetExecutablePath();

        bool EnableConsoleOutput();

        int UninstallDriver(string infPath);

        int InstallDriver(string infPath);

        int CopyInstallDriver(string infPath);

        /// <summary>
        /// Returns the message left by the latest call that sets it.
        /// </summary>
        string GetLastError();

        IList<IUsbDevice> ScanForDevices(int vid = 0);

        bool CheckIfDriverExists(string driverName);

        IList<IPortInfo> GetInstalledTCPPorts();

        bool AddTCPIPPrinterPort(string portName, string ipAddress, Action<string> logMessageCallback = null);

        bool CreatePrinter(string printerName, string modelName, string portName, Action<string> logMessageCallback = null);

        bool FindExistingPrinter(string driverName, string ipAddress, Action<string> logMessageCallback = null);
    }
}
