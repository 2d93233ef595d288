using com.Microsoft.Windows.Windows7;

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
    }
}
