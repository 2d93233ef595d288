using System;
using System.Runtime.InteropServices;

namespace PrinterPreferences
{
    public static class WinspoolProxy
    {
        /// <summary>
        /// Printer access rights asked for when opening a printer.
        /// </summary>
        public enum PrinterAccess
        {
            PrinterAdmin = 0x04,
            PrinterUse = 0x08
        }

        /// <summary>
        /// Field order must match the native PRINTER_DEFAULTS; IntPtr.Zero in the pointer fields
        /// leaves them unset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PrinterDefaults
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public PrinterAccess DesiredAccess;
        }

        /// <summary>
        /// Level 8 driver information. The strings are read as UTF-16 while GetPrinterDriver below
        /// is the ANSI export, so each string holds the driver's ANSI bytes in pairs; GetDriverInfo
        /// turns them back into bytes and cuts the text at the first zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DRIVER_INFO_8
        {
            public uint cVersion;
            public string pName;
            public string pEnvironment;
            public string pDriverPath;
            public string pDataFile;
            public string pConfigFile;
            public string pHelpFile;
            public string pDependentFiles;
            public string pMonitorName;
            public string pDefaultDataType;
            public string pszzPreviousNames;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftDriverDate;
            public ulong dwlDriverVersion;
            public string pszMfgName;
            public string pszOEMUrl;
            public string pszHardwareID;
            public string pszProvider;
            public string pszPrintProcessor;
            public string pszVendorSetup;
            public string pszzColorProfiles;
            public string pszInfPath;
            public uint dwPrinterDriverAttributes;
            public string pszzCoreDriverDependencies;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftMinInboxDriverVerDate;
            public ulong dwlMinInboxDriverVerVersion;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PrinterDefaults pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// With cbBuf 0 the call fails and only reports the size needed in pcbNeeded.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool GetPrinterDriver(IntPtr hPrinter, string pEnvironment, int Level, IntPtr pDriverInfo, int cbBuf, out uint pcbNeeded);

        /// <summary>
        /// Tries to open the printer with administer rights and closes it again at once. On failure
        /// errorCode holds the Win32 error; on success it is 0.
        /// </summary>
        public static bool CanAdministerPrinter(string printerName, out int errorCode)
        {
            PrinterDefaults d = new PrinterDefaults();
            d.DesiredAccess = PrinterAccess.PrinterAdmin;
            IntPtr hPrinter;
            if (OpenPrinter(printerName, out hPrinter, ref d))
            {
                ClosePrinter(hPrinter);
                errorCode = 0;
                return true;
            }
            errorCode = Marshal.GetLastWin32Error();
            return false;
        }
    }
}
