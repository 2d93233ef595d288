/*
 * Binds two stdcall analytics exports of the driver library: an initialiser keyed by printer name
 * and an event sender.
 */
using System.Runtime.InteropServices;

namespace PrinterPreferences
{
    public static class DriverAnalyticsProxy
    {
        /// <summary>
        /// SetLastError keeps the native error for Marshal.GetLastWin32Error; numDetails gives the
        /// eventDetails count.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DrvSendAnalytics", SetLastError = true)]
        public static extern bool DrvSendAnalytics(string eventName, string eventValue, ref AnalyticsIdentifiers identifiers, string[] eventDetails, int numDetails, int flag = 0);

        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DrvInitAnalytics", SetLastError = true)]
        public static extern bool DrvInitAnalytics(string printerName);
    }
}
