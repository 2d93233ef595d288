namespace com.Microsoft.Windows
{
    /// <summary>
    /// Information about a printer port
    /// </summary>
    public interface IPortInfo
    {
        string PortName { get; }

        uint PortNumber { get; }

        /// <summary>
        /// Filled from the WMI HostAddress property, not from a resolved name.
        /// </summary>
        string HostName { get; }
    }
}
