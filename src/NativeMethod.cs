using System;
using System.Runtime.InteropServices;

namespace RenneBex
{
    internal static class NativeMethod
    {
        // Tells a running AmiBroker that its data files changed.
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
