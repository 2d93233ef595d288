/*
 * Binds the cdecl exports of the same driver library that work on printer settings. A caller opens
 * a printer by name and passes the returned handle to the typed get and set calls, save, refresh,
 * media size and permission checks, then closes it. Strings cross as ANSI BSTRs. Reads report
 * failure through an out error code because their return value carries the setting itself.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinterPreferences
{
    public static class DriverProxy
    {
        /// <summary>
        /// SetLogFile takes no printer handle; logLevel is an int, so a LogLevels value casts
        /// straight to it, for example Troubleshoot gives 5.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool SetLogFile([MarshalAs(UnmanagedType.AnsiBStr)]string logFilePath, int logLevel); 

        /// <summary>
        /// The returned handle is the one every per-printer call below takes, including
        /// CloseSyranexPrinter.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr OpenSyranexPrinter([MarshalAs(UnmanagedType.AnsiBStr)]string printerName); 

        /// <summary>
        /// A bool return is marshalled as a 4-byte Win32 BOOL, so any nonzero native result reads
        /// as true; this holds for each bool export here.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CloseSyranexPrinter(IntPtr printerHandle); 

        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool FreeString(IntPtr stringPointer);

        /// <summary>
        /// The string comes back as a raw IntPtr, which the marshaller neither converts nor
        /// releases, so the caller must read it into a managed string.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetStringPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, out int errorCode);

        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SetStringPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, [MarshalAs(UnmanagedType.AnsiBStr)]string value); 

        /// <summary>
        /// A returned value such as 0 can be a real setting, so only errorCode tells whether the
        /// read failed; the bool, enum and float getters work the same way.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIntPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, out int errorCode); 

        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SetIntPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, int value); 
        
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool GetBoolPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, out int errorCode);

        /// <summary>
        /// The bool value is also marshalled as a 4-byte BOOL.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SetBoolPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, bool value); 

        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int GetEnumPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, out int errorCode); 
  
        /// <summary>
        /// Takes int, so the uint-based enums need an explicit cast; all their declared values fit.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SetEnumPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, int value); 
  
        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern float GetFloatPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, out int errorCode); 

        [DllImport("SyranexM710Drv.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SetFloatPrinterSetting(IntPtr printerHandle, [MarshalAs(UnmanagedType.AnsiBStr)]string settingName, float value); 
  
        /// <summary>
        /// Save and refresh take only the handle and return an int status with no out error code.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern int SavePrinterSettings(IntPtr printerHandle); 

        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern int RefreshPrinterSettings(IntPtr printerHandle); 
  
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern int CalculatePrinterMediaWidth(IntPtr printerHandle, out int errorCode); 
        
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CalculatePrinterMediaHeight(IntPtr printerHandle, out int errorCode); 
        
        /// <summary>
        /// Both checks also write errorCode, so false alone does not tell a denied permission from
        /// a failed check.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool CheckPrinterSettingsWritePermissions(IntPtr printerHandle, out int errorCode); 

        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool CheckPrinterSettingsReadPermissions(IntPtr printerHandle, out int errorCode); 
        
        /// <summary>
        /// Takes an int code of the same type that each out errorCode above carries.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool IsSuccess(int errorCode);


        /// <summary>
        /// The palette calls take no printer handle, so they need no open printer.
        /// </summary>
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSpotColorPaletteCount();
        
        [DllImport("SyranexM710Drv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetSpotColorPaletteEntry(int index, out int red, out int green, out int blue, out int errorCode); 

    }
}
