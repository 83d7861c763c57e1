/*
 * Copies the fields of a DateTime into a SYSTEMTIME-shaped structure and passes it to the Windows
 * CE SetSystemTime. Failures are written to debug output as a hex error code, and exceptions are
 * caught and logged rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LanraTec
{
    /// <summary>
    /// Sets the device clock. Only the Windows CE entry point is called here; the kernel32 imports
    /// are declared but not used.
    /// </summary>
    public static class SystemTimeUpdater
    {
        /// <summary>
        /// Desktop (kernel32) and Windows CE (coredll) entry points are declared for both the
        /// getter and the setter. UpdateDateTime calls only WinCESetSystemTime.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        public static extern void Win32GetSystemTime(ref SystemTime st);

        [DllImport("coredll.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        public static extern void WinCEGetSystemTime(ref SystemTime st);

        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool Win32SetSystemTime(ref SystemTime st);

        [DllImport("coredll.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool WinCESetSystemTime(ref SystemTime st);

        /// <summary>
        /// Eight 16-bit fields in the same order as the Win32 SYSTEMTIME structure, which the
        /// native calls fill or read by reference.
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

        //
        // Function to update the current system datetime.
        //
        public static void UpdateDateTime(DateTime newTime)
        {
            try
            {
                // SetSystemTime reads these fields as UTC, and they are copied from newTime
                // without conversion.
                SystemTime utcSysTime = new SystemTime();
                utcSysTime.Year = (ushort)newTime.Year;
                utcSysTime.Month = (ushort)newTime.Month;
                utcSysTime.Day = (ushort)newTime.Day;
                // The DayOfWeek enum numbers Sunday as 0, the same numbering SYSTEMTIME uses.
                utcSysTime.DayOfWeek = (ushort)newTime.DayOfWeek;
                // Example: an input of 14:30:15 is sent as hour 14, minute 30, second 15,
                // millisecond 0.
                utcSysTime.Hour = (ushort)newTime.Hour;
                utcSysTime.Minute = (ushort)newTime.Minute;
                utcSysTime.Second = (ushort)newTime.Second;
                // Milliseconds are always set to 0, whatever newTime holds.
                utcSysTime.Millisecond = 0;

                // SetSystemTime treats the fields as UTC, and newTime.Kind is not checked. A
                // failure is only logged with its hex error code, and the caller is not told.
                bool success = WinCESetSystemTime(ref utcSysTime);
                if (!success)
                {
                    int iErr = Marshal.GetLastWin32Error();
                    // The error code is printed as eight hex digits, so 5 appears as 00000005.
                    Debug.WriteLine(String.Format("SetSystemTime failed: {0:X8}", iErr));
                }
            }
            catch (Exception oex)
            {
                // Any exception is written to debug output and swallowed, for example when the CE
                // library is not present on this host.
                Debug.WriteLine(oex);
            }

        }

    }
}
