using System.Runtime.InteropServices;

namespace DriverInstallElevatedProcess.Utility
{
    public static class DriverInstallUtil
    {
        /// <summary>
        /// Selects the driver option the calls below act on. A bool result uses the default 4-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool InitInstallUtils(string driverOption, string options);

        /// <summary>
        /// Every later call of the library is written to this log.
        /// </summary>
        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetLogFile(string logFilePath, int logLevel);

        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Install(string infPath);

        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Update(string infPath, string langMonitorDllName);

        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Uninstall(string driverName, string langMonitorDllName);

        /// <summary>
        /// 0 when the selected driver is not installed yet (a fresh install), 1 when it is (an
        /// update).
        /// </summary>
        [DllImport("DriverInstallLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetInstallationState();

        /// <summary>
        /// Writes the diagnostic files into the given folder, which must exist.
        /// </summary>
        [DllImport("DriverInstallLib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Diagnostic(string outputFolder);
    }
}
