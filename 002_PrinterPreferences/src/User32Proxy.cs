using System;
using System.Runtime.InteropServices;

namespace PrinterPreferences
{
    public static class User32Proxy
    {
        /// <summary>
        /// Relation of the window that GetWindow returns to the window it is given.
        /// </summary>
        public enum GetWindowType : uint
        {
            GW_CHILD = 5
        }

        /// <summary>
        /// Screen coordinates of a window's outer edges, as GetWindowRect fills them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The result tells whether the window was disabled before the call, not whether the call
        /// succeeded.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnableWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);

        /// <summary>
        /// Gives IntPtr.Zero when no window stands in that relation.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetWindow(IntPtr hWnd, GetWindowType uCmd);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetActiveWindow(IntPtr hWnd);

        /// <summary>
        /// A zero or invalid handle fails and leaves the rectangle zeroed.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
    }
}
