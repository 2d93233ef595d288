/*
 * Carries a printer serial number and port IP address in a sequential ANSI layout, so native code
 * receives two char pointers.
 */
using System.Runtime.InteropServices;

namespace PrinterPreferences
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct AnalyticsIdentifiers
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string SerialNumber;
        [MarshalAs(UnmanagedType.LPStr)]
        public string PortIPAddress;

        /// <summary>
        /// Calling this() zero-initialises the struct before both fields are assigned.
        /// </summary>
        public AnalyticsIdentifiers(string serialNumber, string portIPAddress) : this()
        {
            this.SerialNumber = serialNumber;
            this.PortIPAddress = portIPAddress;
        }
    }
}
