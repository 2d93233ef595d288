using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Management;
using System.Security.Principal;
using com.Microsoft.Windows.Common;
using System.Threading;

namespace com.Microsoft.Windows.Windows7
{
    /// <summary>
    /// Non-public implementation of ISystemProxy for use on Windows 7 systems
    /// </summary>
    public class Win7SystemProxy : BasicWindowsSystemProxy
    {
        #region Native DLL Defintions

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the setup API failure code after a
        /// false return.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupCopyOEMInf(string sourceInfFileName, string oemSourceMediaLocation,
            OemSourceMediaType oemSourceMediaType, OemCopyStyle copyStyle,
            string destinationInfFileName,
            int destinationInfFileNameSize, ref Int32 requiredSize,
            ref string destinationInfFileNameComponent);

		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern bool SetupUninstallOEMInf(
			String InfFileName,
			Int32 Flags,
			IntPtr Reserved);

        [DllImport("kernel32.dll", SetLastError = true, ExactSpelling = true)]

        static extern bool AttachConsole(int processId);

        [DllImport("winspool.drv")]
        static extern bool OpenPrinter(
           string printerName,              // Printer name to open
           out IntPtr phPrinter,            // Handle to the printer
           ref PrinterDefaults printerDefaults   // Contains printer state information
        );

        [DllImport("winspool.drv")]
        static extern bool ClosePrinter(
            IntPtr phPrinter                // Handle to the printer.
        );

        [DllImport("winspool.drv", CharSet = CharSet.Unicode)]
        static extern bool XcvDataW(
            IntPtr hXcv,                    // Handle to the port monitor opened with OpenPrinter
            string pszDataName,             // Name of the requested action
            IntPtr pInputData,              // Input data buffer
            uint cbInputData,               // Number of bytes in the input buffer  
            out IntPtr pOutputData,         // Buffer to receive the output data  
            uint cbOutputData,              // Number of bytes in the output buffer  
            out uint pcbOutputNeeded,       // Number of bytes needed for the output  
            out uint pdwStatus              // Status code returned by the port monitor  
        );

        /// <summary>
        /// This entry point returns nothing, and its last error (SetLastError) can be nonzero even
        /// when it succeeds, so CreatePrinter only reports it.
        /// </summary>
        [DllImport("printui.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern void PrintUIEntryW(IntPtr hwnd, IntPtr hinst, [MarshalAs(UnmanagedType.LPWStr)] string lpszCmdLine, int nCmdShow);

        #endregion

        public Win7SystemProxy() : base()
        {
        }

        public override bool EnableConsoleOutput()
        {
            // -1 attaches to the parent process's console, so output reaches the launching command
            // prompt; returns false when the parent has no console.
            return AttachConsole(-1);
        }

		/// <summary>
		/// Returns 0 on success, else the Win32 error code; mLastError records the outcome either
		/// way.
		/// </summary>
		public override int UninstallDriver(string infPath)
		{
			int result = 0;
			if (SetupUninstallOEMInf(infPath, 1, IntPtr.Zero))
			{
				mLastError = string.Format("SetupUninstallOEMInf [{0}]. Success.", infPath);
				result = 0;
			}
			else
			{
				mLastError = string.Format("SetupUninstallOEMInf: Failed! Inf: {0}.", infPath);
				result = Marshal.GetLastWin32Error();
				// A failure that left no error code must still not read as success, so it maps to
				// -1.
				if (result == 0)
				{
					result = -1;
				}
			}
			return result;
		}

        /// <summary>
        /// Copy the driver inf files to the Windows system folder and initialize the driver for use
        /// </summary>
        /// <param name="infPath">The wild card path to the printer driver .inf</param>
        /// <returns>0 for succesful installation, otherwise -1 or the system error code</returns>
        public override int InstallDriver(string infPath)
        { 

            int result = 0;
            int requiredSize = 0;
            String componentName = null;

            // With SpCopyNooverwrite an INF already in the store is not replaced, and the call
            // fails with the existing-file error. No destination buffer is passed (null, size 0).
            if (SetupCopyOEMInf(infPath,
                null,
                OemSourceMediaType.SpostNone,
                OemCopyStyle.SpCopyNooverwrite,
                null, 
                0, ref requiredSize, ref componentName))
            {
                mLastError = string.Format("SetupCopyOEMInf: Dest value [{0}]", componentName);
                result = 0;
            }
            else
            {
                mLastError = string.Format("SetupCopyOEMInf: Failed! Size: {0}", requiredSize);
                result = Marshal.GetLastWin32Error();
                if (result == 0)
                {
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Differs from InstallDriver only in copy style: SpCopyNewer lets a newer INF replace the
        /// one already stored.
        /// </summary>
        public override int CopyInstallDriver(string infPath)
        {

            int result = 0;
            int requiredSize = 0;
            String componentName = null;

            if (SetupCopyOEMInf(infPath,
                null,
                OemSourceMediaType.SpostNone,
                OemCopyStyle.SpCopyNewer,
                null,
                0, ref requiredSize, ref componentName))
            {
                mLastError = string.Format("SetupCopyOEMInf: Dest value [{0}]", componentName);
                result = 0;
            }
            else
            {
                mLastError = string.Format("SetupCopyOEMInf: Failed! Size: {0}", requiredSize);
                result = Marshal.GetLastWin32Error();
                if (result == 0)
                {
                    result = -1;
                }
            }

            return result;
        }


        /// <summary>
        /// Add the specified TCP/IP printer port using WMI if not already exists
        /// </summary>
        /// <param name="portName">The name of the port</param>
        /// <param name="ipAddress">The ip address of the printer</param>
        /// <returns>True if created successfully</returns>
        public override bool AddTCPIPPrinterPort(string portName, string ipAddress, Action<string> logMessageCallback = null)
        {
            // Create a ManagementClass for the Win32_TCPIPPrinterPort. This class is used to create network printer ports.
            using ManagementClass mc = new ManagementClass("Win32_TCPIPPrinterPort");

            // Create a new instance of the Win32_TCPIPPrinterPort class.
            using ManagementObject newPort = mc.CreateInstance();

            // Set the properties of the new printer port.
            if (newPort != null)
            {
                newPort["Name"] = portName;         // The name of the port. This is what you'll see in the printer properties.
                newPort["HostAddress"] = ipAddress; // The IP address of the printer.
                newPort["PortNumber"] = 9100;       // The port number to use for printing. 9100 is the standard port for RAW printing.
                newPort["Protocol"] = 1;            // The protocol to use for printing. 1 is the standard protocol for RAW printing.
                newPort["SNMPCommunity"] = "public";// The SNMP community name. "public" is the default.
                newPort["SNMPEnabled"] = false;     // Whether or not SNMP is enabled for this port.
                newPort["SNMPDevIndex"] = 1;        // The SNMP device index. Usually 1.
            }

            // Add the new printer port.
            PutOptions options = new PutOptions();
            // UpdateOrCreate overwrites an existing port of the same name with these settings
            // instead of rejecting it.
            options.Type = PutType.UpdateOrCreate;

            if (newPort != null)
            {
                try
                {
                    newPort.Put(options);
                    // Every successful put adds a fixed one-second wait before the method returns.
                    Thread.Sleep(1000);
                }
                catch (Exception ex)
                {
                    if (logMessageCallback != null)
                    {
                        logMessageCallback($"Failed to put WMI object for TCP/IP port {portName}. Exception: {ex.Message}");
                    }
                    // Access-denied failures get a second message about elevation; every failure
                    // returns false.
                    if (ex is UnauthorizedAccessException || (ex is ManagementException me && me.ErrorCode == ManagementStatus.AccessDenied))
                    {
                        if (logMessageCallback != null)
                        {
                            logMessageCallback("Access denied when adding TCP/IP port. This operation requires administrator privileges.");
                        }
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Create Printer with PrintUIEntryW using the print driver and port
        /// </summary>
        /// <param name="printerName">The name of the printer to create</param>
        /// <param name="modelName">The driver name</param>
        /// <param name="portName">The port name the printer is attached to</param>
        /// <returns>True if printer created successfully</returns>
		public override bool CreatePrinter(string printerName, string modelName, string portName, Action<string> logMessageCallback = null)
		{
			bool success = false;

			// Only printerName is checked; an empty portName or modelName still goes to printui.
			if (!string.IsNullOrEmpty(printerName))
			{
				// printui switches: /if installs a printer, /b gives its name, /r the port and /m
				// the driver model. Quotes keep names with spaces together.
				string lpszCmdLine = $"/if /b \"{printerName}\" /r \"{portName}\" /m \"{modelName}\" ";
				if (logMessageCallback != null)
				{
					logMessageCallback($"Executing PrintUIEntryW with command: {lpszCmdLine}");
				}
				bool printerExisted = CheckIfDriverExists(printerName);
				PrintUIEntryW(IntPtr.Zero, IntPtr.Zero, lpszCmdLine, 0);
				// Must be read right after the call, before another P/Invoke can overwrite it. It is
				// only reported: success is a printer of that name listed now and not before.
				int lastError = Marshal.GetLastWin32Error();
				if (printerExisted || !CheckIfDriverExists(printerName))
				{
					if (logMessageCallback != null)
					{
						logMessageCallback($"PrintUIEntryW returned error code: {lastError} when trying to create printer.");
					}
					success = false;
				}
				else
				{
					success = true;
				}
			}
			else
			{
				if (logMessageCallback != null)
				{
					logMessageCallback("Failed to create printer: printerName is null or empty.");
				}
			}

			return success;
		}

		/// <summary>
		/// Find existing printer using the Win32_TCPIPPrinterPort and the Win32_Printer query
		/// </summary>
		/// <param name="driverName">The driver name we are searching for.</param>
		/// <returns>True if existing printer is found.</returns>
		public override bool FindExistingPrinter(string driverName, string ipAddress, Action<string> logMessageCallback = null)
		{
			// Step 1: Find all TCP/IP ports for the given IP address.
			string escapedIpAddress = ipAddress.Replace("\\", "\\\\").Replace("'", "\\'");
			string portQuery = $"SELECT Name FROM Win32_TCPIPPrinterPort WHERE HostAddress = '{escapedIpAddress}'";
			List<string> portsOnHost = new List<string>();

			using (ManagementObjectSearcher portSearcher = new ManagementObjectSearcher(portQuery))
			{
				portSearcher.Options.Timeout = System.TimeSpan.FromSeconds(10);
				try
				{
					// Only ports whose HostAddress matches the given text exactly are found.
					foreach (ManagementObject port in portSearcher.Get())
					{
						string portName = port["Name"]?.ToString();
						if (!string.IsNullOrEmpty(portName))
						{
							portsOnHost.Add(portName);
						}
					}
				}
				catch (Exception ex)
				{
					if (logMessageCallback != null)
					{
						logMessageCallback($"Failed to query Win32_TCPIPPrinterPort for host {ipAddress}. Exception: {ex.Message}");
					}
					if (ex is UnauthorizedAccessException || (ex is ManagementException me && me.ErrorCode == ManagementStatus.AccessDenied))
					{
						if (logMessageCallback != null)
						{
							logMessageCallback("Access denied querying Win32_TCPIPPrinterPort. This operation may require administrator privileges.");
						}
					}
					// A failed port query returns false, the same as finding no match.
					return false;
				}
			}

			if (portsOnHost.Count == 0)
			{
				return false; // No printer ports found for this IP address.
			}

			// Step 2: For each found port, query for a printer with the target driver.
			foreach (string port in portsOnHost)
			{
				string escapedPortName = port.Replace("\\", "\\\\").Replace("'", "\\'");
				string printerQuery = $"SELECT DriverName FROM Win32_Printer WHERE PortName = '{escapedPortName}'";

				using (ManagementObjectSearcher printerSearcher = new ManagementObjectSearcher(printerQuery))
				{
					printerSearcher.Options.Timeout = System.TimeSpan.FromSeconds(20);
					try
					{
						foreach (ManagementObject printer in printerSearcher.Get())
						{
							string installedDriver = printer["DriverName"]?.ToString();
							// Case-insensitive ordinal match; a null DriverName never matches a
							// non-null driverName.
							if (string.Equals(installedDriver, driverName, StringComparison.OrdinalIgnoreCase))
							{
								if (logMessageCallback != null)
								{
									logMessageCallback($"Found existing printer with driver '{driverName}' on port '{port}'.");
								}
								return true; // Match found.
							}
						}
					}
					catch (Exception ex)
					{
						// A failed printer query is logged and that port skipped; the remaining
						// ports are still checked.
						if (logMessageCallback != null)
						{
							logMessageCallback($"Failed to query Win32_Printer for port '{port}'. Exception: {ex.Message}");
						}
						if (ex is UnauthorizedAccessException || (ex is ManagementException me && me.ErrorCode == ManagementStatus.AccessDenied))
						{
							if (logMessageCallback != null)
							{
								logMessageCallback("Access denied querying Win32_Printer. This operation may require administrator privileges.");
							}
						}
					}
				}
			}

			return false; // No printer with the specified driver was found on any of the host's ports.
		}
    }
}
