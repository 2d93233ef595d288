using com.Microsoft.Windows.Windows7;
using Microsoft.Win32;

namespace com.Microsoft.Windows
{
    /// <summary>
    /// Provides the ISystemProxy implementation for the current system
    /// </summary>
    public static class WindowsProxy
    {
        private static ISystemProxy sProxy;

        /// <summary>
        /// Always hands out one shared Win7SystemProxy, whatever the Windows version, created on
        /// first call; the null check has no locking.
        /// </summary>
        public static ISystemProxy GetSystemProxy()
        {
            if (sProxy == null)
            {
                sProxy = new Win7SystemProxy();
            }
            return sProxy;
        }

        /// <summary>
        /// Looks for an Uninstall entry whose DisplayName equals displayName, in the 64-bit and then
        /// the 32-bit registry view. installPath is that entry's InstallLocation, or null when no
        /// entry matches.
        /// </summary>
        public static bool IsSoftwareInstalled(string displayName, out string installPath)
        {
            installPath = null;
            foreach (RegistryView registryView in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                using (RegistryKey uninstallKey = localMachineKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", false))
                {
                    if (uninstallKey == null)
                    {
                        continue;
                    }
                    foreach (string subkeyName in uninstallKey.GetSubKeyNames())
                    {
                        using (RegistryKey subkey = uninstallKey.OpenSubKey(subkeyName, false))
                        {
                            if (subkey != null && string.Equals(subkey.GetValue("DisplayName") as string, displayName))
                            {
                                installPath = subkey.GetValue("InstallLocation") as string;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
