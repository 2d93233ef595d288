/*
 * Declares layouts passed to the Windows spooler: PortData for the standard TCP/IP port monitor,
 * PrinterAccess rights, and PrinterDefaults for opening a printer. Field order and fixed sizes
 * must match the native structures, since sequential layout marshals them as declared.
 */
using System;
using System.Runtime.InteropServices;

namespace com.Microsoft.Windows.Windows7
{
    /// <summary>
    /// Standard TCP/IP port monitor configuration data
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct PortData
    {
        /// <summary>
        /// ByValTStr with CharSet.Unicode marshals each string inline as a fixed UTF-16 array;
        /// SizeConst counts characters including the terminator, so longer values are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sztPortName;
        public uint dwVersion;
        public uint dwProtocol;
        public uint cbSize;
        public uint dwReserved;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 49)]
        public string sztHostAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string sztSNMPCommunity;
        public uint dwDoubleSpool;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string sztQueue;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sztIPAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 540)]
        public byte[] Reserved;
        public uint dwPortNumber;
        public uint dwSNMPEnabled;
        public uint dwSNMPDevIndex;
    }

    /// <summary>
    /// Printer access rights
    /// </summary>
    internal enum PrinterAccess
    {
        ServerAdmin = 0x01,
        ServerEnum = 0x02,
        PrinterAdmin = 0x04,
        PrinterUse = 0x08,
        JobAdmin = 0x10,
        JobRead = 0x20,
        StandardRightsRequired = 0x000F0000,
        /// <summary>
        /// Combines to 0x000F0000 | 0x04 | 0x08 = 0x000F000C.
        /// </summary>
        PrinterAllAccess = (StandardRightsRequired | PrinterAdmin | PrinterUse)
    }

    /// <summary>
    /// Defaults used when opening a printer
    /// </summary>
    internal struct PrinterDefaults
    {
        public IntPtr pDataType;
        public IntPtr pDevMode;
        public PrinterAccess DesiredAccess;
    }
}
