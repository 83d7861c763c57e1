using System;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LanraTec
{
    public sealed class GradientFill
    {
        public enum FillDirection
        {
            LeftToRight = 0,
            TopToBottom = 1
        } ;

        public GradientFill()
        {
        }

        /// <summary>
        /// One GRADIENT_RECT spans the top-left and bottom-right vertices. fillDir is passed
        /// straight through as the Win32 mode, so its values must stay 0 and 1.
        /// </summary>
        public static bool Fill(Graphics gr, Rectangle rc, Color startColor, Color endColor,
            FillDirection fillDir)
        {
            Win32Helper.TRIVERTEX[] vert = new Win32Helper.TRIVERTEX[2];
            vert[0] = new Win32Helper.TRIVERTEX(rc.X, rc.Y, startColor);
            vert[1] = new Win32Helper.TRIVERTEX(rc.Right, rc.Bottom, endColor);
            Win32Helper.GRADIENT_RECT[] gRect = new Win32Helper.GRADIENT_RECT[] { new Win32Helper.GRADIENT_RECT(0, 1) };
            IntPtr hdc = gr.GetHdc();
            bool bResult = Win32Helper.GradientFill(hdc, vert, (uint)vert.Length,
              gRect, (uint)gRect.Length, (uint)fillDir);
            Debug.Assert(bResult, String.Format("GradientFill failed: {0}",
              Marshal.GetLastWin32Error()));
            // The HDC must be released before gr is drawn on again. The assert fires only in debug
            // builds.
            gr.ReleaseHdc(hdc);
            return bResult;
        }
    }
}
