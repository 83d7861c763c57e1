/*
 * Fills a rectangle with a two-colour linear gradient using the native GDI GradientFill call
 * wrapped by Win32Helper, drawing directly on the device context of the given Graphics.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace LanraTec
{
	/// <summary>
	/// Class to perform various style gradient fills on the given graphics object
	/// </summary>
	public sealed class GradientFill
	{
		public GradientFill()
		{
		}

		///<summary>
		/// Fill the background using a gradient
		/// One GRADIENT_RECT spans the top-left and bottom-right vertices. fillDir is passed
		/// straight through as the Win32 mode, so its values must stay 0 and 1.
		///</summary>
		///<param name="gr"></param>
		///<param name="startColor"></param>
		///<param name="endColor"></param>
		///<param name="fillDir"></param>
		///<param name="rc"></param>
		public static bool Fill(System.Drawing.Graphics gr, Rectangle rc, System.Drawing.Color startColor,
				System.Drawing.Color endColor, FillDirection fillDir)
		{
			//Fill the background
			Win32Helper.TRIVERTEX[] trivert = new Win32Helper.TRIVERTEX[2];
			// The two vertices sit at opposite corners and carry the start and end colours; the
			// single GRADIENT_RECT joins vertex 0 to vertex 1.
			trivert[0] = new Win32Helper.TRIVERTEX(rc.X, rc.Y, startColor);
			trivert[1] = new Win32Helper.TRIVERTEX(rc.Right, rc.Bottom, endColor);

			Win32Helper.GRADIENT_RECT[] myMesh = new Win32Helper.GRADIENT_RECT[] { new Win32Helper.GRADIENT_RECT(0, 1) };

			// Drawing through gr is not allowed while its device context is held, so ReleaseHdc
			// must run before gr is used again.
			IntPtr hdc = gr.GetHdc();

			bool bRet = Win32Helper.GradientFill(hdc, trivert, (uint)trivert.Length,
				myMesh, (uint)myMesh.Length, (uint)fillDir);
			// The assertion only runs in Debug builds; callers of a Release build rely on the
			// returned flag.
			Debug.Assert(bRet, string.Format("GradientFill failed: {0}",
				System.Runtime.InteropServices.Marshal.GetLastWin32Error()));

			// The HDC must be released before gr is drawn on again. The assert fires only in debug
			// builds.
			gr.ReleaseHdc(hdc);

			return bRet;
		}

		//Specifics the gradient fill direction
		public enum FillDirection
		{
			/// <summary>
			/// The values match the GDI horizontal and vertical rectangle modes and are passed as
			/// GradientFill's mode argument.
			/// </summary>
			LeftToRight = 0,
			TopToBottom = 1,
		}
	}
}
