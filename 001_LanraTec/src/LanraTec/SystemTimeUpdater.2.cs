using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace LanraTec
{
    /// <summary>
    /// Sets the device clock. Only the Windows CE entry point is called here; the kernel32 imports
    /// are declared but not used.
    /// </summary>
    public static class SystemTimeUpdater
    {
        [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        public static extern void Win32GetSystemTime(ref SystemTime st);

        [DllImport("coredll.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        public static extern void WinCEGetSystemTime(ref SystemTime st);

        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool Win32SetSystemTime(ref SystemTime st);

        [DllImport("coredll.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool WinCESetSystemTime(ref SystemTime st);

        public static void UpdateDateTime(DateTime newTime)
        {
            SystemTime systemTime = new SystemTime();
            try
            {
                systemTime.Year = (ushort)newTime.Year;
                systemTime.Month = (ushort)newTime.Month;
                systemTime.Day = (ushort)newTime.Day;
                // The DayOfWeek enum counts Sunday as 0, the same numbering SYSTEMTIME uses.
                systemTime.DayOfWeek = (ushort)newTime.DayOfWeek;
                systemTime.Hour = (ushort)((newTime.Hour + 1) % 24);
                systemTime.Minute = (ushort)newTime.Minute;
                // Seconds are always set to 59 and milliseconds to 0, whatever newTime holds.
                systemTime.Second = 59;
                systemTime.Millisecond = 0;
                // SetSystemTime treats the fields as UTC, and newTime.Kind is not checked. A
                // failure is only logged with its hex error code, and the caller is not told.
                if (!LanraTec.SystemTimeUpdater.WinCESetSystemTime(ref systemTime))
                {
                    int lastWin32Error = Marshal.GetLastWin32Error();
                    Debug.WriteLine(String.Format("SetSystemTime failed: {0:X8}", lastWin32Error));
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to debug output and swallowed, for example when the CE
                // library is not present on this host.
                Debug.WriteLine(ex);
            }
        }

        /// <summary>
        /// The field order follows the Win32 SYSTEMTIME layout, with DayOfWeek before Day.
        /// Reordering the fields breaks the interop call.
        /// </summary>
        public struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        }
    }
}
