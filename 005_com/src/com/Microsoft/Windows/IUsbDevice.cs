/*
 * Read-only view of a USB device; in BasicUsbDevice the vendor, product and serial values come
 * from parsing DeviceId.
 */
namespace com.Microsoft.Windows
{
    /// <summary>
    /// Information about a USB device
    /// </summary>
    public interface IUsbDevice
    {
        int VendorId { get; }

        int ProductId { get; }

        string DeviceId { get; }

        string SerialNumber { get; }

        bool HasSerialNumber { get; }

        int ClassCode { get; }

        int SubClassCode { get; }

        string Name { get; }
    }
}
