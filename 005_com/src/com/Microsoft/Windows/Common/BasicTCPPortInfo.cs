namespace com.Microsoft.Windows.Common
{
    /// <summary>
    /// Basic implementation of IPortInfo
    /// </summary>
    public class BasicTCPPortInfo : IPortInfo
    {
        /// <summary>
        /// Plain settable holder, filled by GetInstalledTCPPorts from Win32_TCPIPPrinterPort.
        /// </summary>
        public string PortName { get; set; }

        public uint PortNumber { get; set; }

        public string HostName { get; set; }

    }
}
