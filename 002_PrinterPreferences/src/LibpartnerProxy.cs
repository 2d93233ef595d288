/*
 * Wraps two entry points of M710LibPartner.dll: binding to a printer by name, and sending a raw
 * byte buffer. Both wrappers turn a missing DLL into a false result plus a Panic log entry instead
 * of an exception. SendPICLSetRequest builds a JSON set request and sends it as UTF-8 bytes, and
 * SendFileToPrinter passes file bytes through unchanged; both go through LibSendBidiRequest.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PrinterPreferences
{
    public static class LibPartnerProxy
    {
        #region DLL Native methods

        [DllImport("M710LibPartner.dll", EntryPoint = "LibBindDevice", CallingConvention = CallingConvention.Cdecl)]
        static extern bool NativeLibBindDevice(
            [MarshalAs(UnmanagedType.LPWStr)] string printerName);

        [DllImport("M710LibPartner.dll", EntryPoint = "LibSendBidiRequest", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool NativeLibSendBidiRequest(
            byte[] pData,
            uint byteSize);

        #endregion

        #region Methods to invoke Native Methods
        /// <summary>
        /// Binds the device via a printer name. This is Windows platform dependent.
        /// </summary>
        /// <param name="printerName">The printer name.</param>
        public static bool LibBindDevice(string printerName)
        {
            bool bRet = false;
            // Only DllNotFoundException is caught; a missing entry point or any other failure
            // during the native call still throws to the caller.
            try
            {
                bRet = NativeLibBindDevice(printerName);
            }
            catch (DllNotFoundException ex)
            {
                // The null-conditional call skips logging when App.Log is not set, so a missing
                // DLL still yields false rather than a null reference error.
                App.Log?.LogMsg(LogLevels.Panic, $"LibPartner DLL not found: {ex.Message}");
            }
            return bRet;
        }


        /// <summary>
        /// byteSize is passed on as given, not taken from pData.Length, so the caller decides how
        /// many bytes the native side is told about.
        /// </summary>
        public static bool LibSendBidiRequest(byte[] pData, uint byteSize)
        {
            bool bRet = false;
            try
            {
                bRet = NativeLibSendBidiRequest(pData, byteSize);
            }
            catch (DllNotFoundException ex)
            {
                App.Log?.LogMsg(LogLevels.Panic, $"LibPartner DLL not found: {ex.Message}");
            }
            return bRet;
        }

        // Handles sending PICL request that sets a value
        public static bool SendPICLSetRequest(string componentGuid, string groupGuid, string nameGuid, object value)
        {
            // Build JSON object for PICL request
            JObject obj = new JObject
            {
                { "BidiConnectorType", "PICL" },
                {
                    "BidiIdentifier", new JObject
                    {
                        { "Component", componentGuid },
                        { "Group", groupGuid },
                        { "Name", nameGuid }
                    }
                },
                { "BidiAction", "Set" },
                { "BidiValue", value.ToString() }
            };

            // Send the request to the printer
            var pData = obj.ToString();
            // BidiValue is always sent as text from value.ToString(), so an int 3 becomes "3"; a
            // null value throws here before anything is sent.
            var bytes = Encoding.UTF8.GetBytes(pData);
            // The length sent is the encoded byte count, not the string length, because a
            // non-ASCII character takes more than one byte in UTF-8: "é" is one char but two
            // bytes.
            return LibSendBidiRequest(bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// The bytes go out with no JSON wrapper, through the same native call that carries PICL
        /// requests.
        /// </summary>
        public static bool SendFileToPrinter(byte[] fileBytes, uint fileSize)
        {
            return LibSendBidiRequest(fileBytes, fileSize);
        }

        #endregion
    }
}
