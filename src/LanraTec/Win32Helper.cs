/*
 * Declares P/Invoke entry points and structures for a named mutex in coredll and for the GDI
 * gradient fill. IsInstanceRunning does not create the mutex itself. It reads the calling thread's
 * last Win32 error, so it gives a meaningful answer only right after a CreateMutex call with the
 * application's name.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace LanraTec
{
    public sealed class Win32Helper
    {
        /// <summary>
        /// Native Win32 Error thrown when the mutex already exists
        /// in the system
        /// </summary>
        public const int NATIVE_ERROR_ALREADY_EXISTS = 183;

        [DllImport("coredll.dll", EntryPoint = "CreateMutex", SetLastError = true)]
        public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool InitialOwner, string MutexName);

        [DllImport("coredll.dll", EntryPoint = "ReleaseMutex", SetLastError = true)]
        public static extern bool ReleaseMutex(IntPtr hMutex);

        public static bool IsInstanceRunning(string AppName)
        {
            // Returns true only when the last error saved by a SetLastError P/Invoke on this
            // thread equals the constant above. The AppName argument is not read.
            if (Marshal.GetLastWin32Error() == Win32Helper.NATIVE_ERROR_ALREADY_EXISTS)
                return true;
            else
                return false;
        }

        //
        // Gradient Fill
        //

        [StructLayout(LayoutKind.Sequential)]
        public struct TRIVERTEX
        {
            public int x;
            public int y;
            public UInt16 Red;
            public UInt16 Green;
            public UInt16 Blue;
            public UInt16 Alpha;

            /// <summary>
            /// The Color overload widens each 8-bit channel before the shift below.
            /// </summary>
            public TRIVERTEX(int x, int y, Color color)
                : this(x, y, color.R, color.G, color.B, color.A)
            { }

            public TRIVERTEX(int x, int y, UInt16 red, UInt16 green, UInt16 blue, UInt16 alpha)
            {
                this.x = x;
                this.y = y;
                // Each 8-bit channel moves into the high byte of the 16-bit field, so 0xFF becomes
                // 0xFF00 and 0x80 becomes 0x8000.
                Red = (UInt16)(red << 8);
                Green = (UInt16)(green << 8);
                Blue = (UInt16)(blue << 8);
                Alpha = (UInt16)(alpha << 8);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct GRADIENT_RECT
        {
            /// <summary>
            /// Indexes into the vertex array for the rectangle's corners, for example 0 and 1 for a
            /// two-vertex fill.
            /// </summary>
            public UInt32 UpperLeft;
            public UInt32 LowerRight;

            public GRADIENT_RECT(UInt32 ul, UInt32 lr)
            {
                this.UpperLeft = ul;
                this.LowerRight = lr;
            }
        }

        /// <summary>
        /// dwMode takes one of the constants below. This declaration does not set SetLastError, so
        /// failures return false with no captured error code.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GdiGradientFill", ExactSpelling = true)]
        public static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex,
                 uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

        /// <summary>
        /// Horizontal mode blends from left to right across the rectangle, and vertical mode blends
        /// from top to bottom.
        /// </summary>
        public const int GRADIENT_FILL_RECT_H = 0x00000000;
        public const int GRADIENT_FILL_RECT_V = 0x00000001;
    }
}
