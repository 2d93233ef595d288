using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Security.Principal;

namespace com.Microsoft.Windows.Common
{
    /// <summary>
    /// Basic implementation of ISystemProxy
    /// </summary>
    public class BasicWindowsSystemProxy : ISystemProxy
    {
        /// <summary>
        /// The last error string reported
        /// </summary>
        protected string mLastError;

        #region Public Interface
        /// <summary>
        /// Get the location of the current executable
        /// </summary>
        /// <returns>The path.</returns>
        public string GetExecutablePath()
        {
            // CodeBase is a file URI; its path is unescaped so escapes like %20 become real
            // characters before the directory is taken.
            UriBuilder uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // Change any url formatted as "file:///c:/path" to c:/path
            return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }

        /// <summary>
        /// Determine if the application is running as administrator
        /// </summary>
        /// <returns>The result.</returns>
        public bool IsAdministrator()
        {
            // Reflects the current token: under UAC an unelevated administrator gets false.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Get the human readable last error string
		/// </summary>
		/// <returns>The error message</returns>
		public string GetLastError()
        {
            return mLastError;
        }

		/// <summary>
		/// Uninstall the driver files from the Windows system folder 
		/// </summary>
		/// <param name="infPath">The wild card path to the printer driver .inf</param>
		/// <returns>The result code: 0 = success, -1 = fail, otherwise = system error code</returns>
		public virtual int UninstallDriver(string infPath)
		{
			return -1;
		}

		/// <summary>
		/// Copy the driver inf files to the Windows system folder and initialize the driver for use
		/// </summary>
		/// <param name="infPath">The wild card path to the printer driver .inf</param>
		/// <returns>The result code: 0 = success, -1 = fail, otherwise = system error code</returns>
		public virtual int InstallDriver(string infPath)
        {
            return -1;
        }

        /// <summary>
        /// Copy the driber to drivestore resource, used for installing or re-installing the printer driver
        /// </summary>
        /// <param name="infPath"></param>
        /// <returns></returns>
        public virtual int CopyInstallDriver(string infPath)
        {
            return -1;
        }

		/// <summary>
		/// Enable console print output
		/// </summary>
		/// <returns></returns>
		public virtual bool EnableConsoleOutput()
        {
            return true;
        }

        /// <summary>
        /// Scan for all USB devices or devices with the specified VID if the value is greater than 0
        /// </summary>
        /// <param name="vid">The vendor ID to restrict the scan, set to 0 for all USB devices</param>
        /// <returns>List of found devices</returns>
		public IList<IUsbDevice> ScanForDevices(int vid = 0)
        {
            List<IUsbDevice> usbDevices = null;
            System.Management.ManagementObjectCollection collection = null;

            // Reset on entry; a failing property read overwrites it but does not stop the scan.
            mLastError = "None";

            using (var searcher = new ManagementObjectSearcher("Select * From Win32_USBHub"))
            {
                // Bounds the WMI query to 10 seconds; a failed or timed-out query throws out of
                // this method, as there is no catch here.
                searcher.Options.Timeout = System.TimeSpan.FromSeconds(10);
                collection = searcher.Get();
            }

            if (collection != null)
            {
                usbDevices = new List<IUsbDevice>();
                foreach (ManagementObject device in collection)
                {
                    BasicUsbDevice usbDevice = new BasicUsbDevice();
                    usbDevice.Name = (System.String)device.GetPropertyValue("Name");
                    // Assigning DeviceId fills VendorId, ProductId and SerialNumber, so it must
                    // come before the VID filter below.
                    usbDevice.DeviceId = (System.String)device.GetPropertyValue("DeviceId");
                    try
                    {
                        object classCode = device.GetPropertyValue("ClassCode");
                        if (null != classCode)
                        {
                            // WMI types the code as uint8, so it is converted rather than unboxed.
                            usbDevice.ClassCode = Convert.ToInt32(classCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        mLastError = "In ScanForDevices: " + ex.Message;
                    }
                    try
                    {
                        object subclassCode = device.GetPropertyValue("SubclassCode");
                        if (null != subclassCode)
                        {
                            usbDevice.SubClassCode = Convert.ToInt32(subclassCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        mLastError = "In ScanForDevices: " + ex.Message;
                    }

                    // A vid of 0 or less returns every hub. A device whose VID could not be parsed
                    // has VendorId 0 and never matches a positive vid.
                    if (vid > 0)
                    {
                        // Restrict to specific VID devices
                        if (usbDevice.VendorId == vid)
                        {
                            usbDevices.Add(usbDevice);
                        }
                    }
                    else
                    {
                        // All devices
                        usbDevices.Add(usbDevice);
                    }

                }

                collection.Dispose();
            }

            return usbDevices;
        }

        /// <summary>
        /// Check if the specified driver exists as an installed Windows printer driver
        /// </summary>
        /// <param name="driverName">The name of the driver to find</param>
        /// <returns>True if driver exists, false otherwise</returns>
        public bool CheckIfDriverExists(string driverName)
        {
            System.Management.ManagementObjectCollection collection = null;
            bool printerExists = false;

            mLastError = "None";

            using (var searcher = new ManagementObjectSearcher("Select * From Win32_Printer"))
            {
                searcher.Options.Timeout = System.TimeSpan.FromSeconds(10);
                collection = searcher.Get();
            }

            if (collection != null)
            {

                try
                {
                    foreach (ManagementObject printer in collection)
                    {
                        try
                        {
                            // Compares the printer's Name property with exact, case-sensitive
                            // Equals; the first match ends the loop. A null Name throws and is
                            // recorded.
                            if (printer.GetPropertyValue("Name").Equals(driverName))
                            {
                                printerExists = true;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            mLastError = "In CheckIfDriverExists: " + ex.Message;
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Failure while enumerating the collection is recorded; whatever was found
                    // before it still decides the result.
                    mLastError = "In CheckIfDriverExists: " + ex.Message;
                }
                collection.Dispose();
            }

            return printerExists;
        }



        /// <summary>
        /// Get all installed standard TCP/IP printer ports
        /// </summary>
        /// <returns>List of found ports</returns>
        public IList<IPortInfo> GetInstalledTCPPorts()
        {
            List<IPortInfo> printerPorts = null;
            System.Management.ManagementObjectCollection collection = null;

            using (var searcher = new ManagementObjectSearcher("Select * From Win32_TCPIPPrinterPort"))
            {
                searcher.Options.Timeout = System.TimeSpan.FromSeconds(10);
                try
                {
                    collection = searcher.Get();
                }
                catch (Exception ex)
                {
                    // A failed query yields an empty list, never null, with the reason in
                    // mLastError.
                    mLastError = "In GetInstalledTCPPorts: " + ex.Message;
                    // No ports
                    return new List<IPortInfo>();
                }
            }

            if (collection != null)
            {
                printerPorts = new List<IPortInfo>();
                foreach (ManagementObject port in collection)
                {
                    BasicTCPPortInfo tcpInfo = new BasicTCPPortInfo();
                    String description = (System.String)port.GetPropertyValue("Description");
                    // Only ports whose Description equals this exact text are returned; all others
                    // are skipped.
                    if ("Standard TCP/IP Port".Equals(description))
                    {
                        tcpInfo.PortName = (System.String)port.GetPropertyValue("Name");
                        tcpInfo.HostName = (System.String)port.GetPropertyValue("HostAddress");
                        try
                        {
                            object portNumber = port.GetPropertyValue("PortNumber");
                            // Unboxing requires UInt32; a null or other type falls back to 9100.
                            tcpInfo.PortNumber = (UInt32)portNumber;
                        }
                        catch (Exception ex)
                        {
                            mLastError = "In GetInstalledTCPPorts: " + ex.Message;
                            tcpInfo.PortNumber = 9100;
                        }

                        printerPorts.Add(tcpInfo);
                    }

                }

                collection.Dispose();
            }

            return printerPorts;
        }

		/// <summary>
		/// Default implementation - not supported
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="ipAddress"></param>
		/// <returns></returns>
		public virtual bool AddTCPIPPrinterPort(string portName, string ipAddress, Action<string> logMessageCallback = null)
		{
			// The three port and printer methods throw here, so any class used for them must
			// override them.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Default implementation - not supported
		/// </summary>
		/// <param name="modelName"></param>
		/// <param name="portName"></param>
		/// <returns></returns>
		public virtual bool CreatePrinter(string printerName, string modelName, string portName, Action<string> logMessageCallback = null)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Default implementation - not supported
		/// </summary>
		/// <param name="driverName"></param>
		/// <param name="ipAddress"></param>
		/// <returns></returns>
		public virtual bool FindExistingPrinter(string driverName, string ipAddress, Action<string> logMessageCallback = null)
		{
			throw new NotSupportedException();
		}
        #endregion

    }
}
