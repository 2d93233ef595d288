/*
 * Holds one USB device's identity and class data. Setting DeviceId parses vendor ID, product ID
 * and serial number out of the ID string, and the setter is the only way those three read-only
 * properties get set besides the constructor's empty serial.
 */
using System;

namespace com.Microsoft.Windows.Common
{
    /// <summary>
    /// Basic implementation of IUsbDevice
    /// </summary>
    public class BasicUsbDevice : IUsbDevice
    {
        private String mDeviceId;

        public int VendorId { get; private set; }

        public int ProductId { get; private set; }

        public string SerialNumber { get; private set; }

        public bool HasSerialNumber
        {
            get
            {
                return (!string.IsNullOrEmpty(SerialNumber));
            }
        }

        public String Name { get; set; }

        public int ClassCode { get; set; }

        public int SubClassCode { get; set; }

        public String DeviceId
        {
            get
            {
                return mDeviceId;
            }
            set
            {
                mDeviceId = value;

                if (!string.IsNullOrEmpty(mDeviceId))
                { 
                    // The four characters after "VID_" are read as hex, so
                    // "USB\VID_1A2B&PID_3C4D\SN01" gives VendorId 0x1A2B = 6699. A tag at position
                    // 0 is ignored because index must be above 0, and short or non-hex text gives
                    // 0.
                    int index = mDeviceId.IndexOf("VID_");
                    if (index > 0)
                    {
                        try
                        {
                            VendorId = Convert.ToInt32(mDeviceId.Substring(index + 4, 4), 16);
                        }
                        catch
                        {
                            VendorId = 0;
                        }
                    }
                    // When a tag is absent, values from an earlier assignment are kept rather than
                    // reset.
                    index = mDeviceId.IndexOf("PID_");
                    if (index > 0)
                    {
                        try
                        {
                            ProductId = Convert.ToInt32(mDeviceId.Substring(index + 4, 4), 16);
                        }
                        catch
                        {
                            ProductId = 0;
                        }
                        // Searches for the next backslash after "PID_", so the example gives
                        // ProductId 0x3C4D = 15437 and SerialNumber "SN01"; the serial is parsed
                        // only when "PID_" is found.
                        index = mDeviceId.IndexOf(@"\", index);
                        if (index > 0)
                        {
                            try
                            {
                                SerialNumber = mDeviceId.Substring(index + 1);
                            }
                            catch
                            {
                                SerialNumber = "";
                            }
                        }
                    }
                }
            }
        }

        public BasicUsbDevice() 
        {
            SerialNumber = "";
        }
    }
}
