/*
 * Colour extensions built on HSL, with hue, saturation and lightness each in the range 0 to 1.
 * ColorToHSL and HSLToColor convert between RGB and HSL. The lighter and darker helpers convert a
 * colour to HSL, change only the lightness and convert back. Lightness, Saturation and Hue repeat
 * parts of ColorToHSL to return one value each, and ToBlendedColor mixes the RGB channels
 * directly. Every colour built here comes from Color.FromArgb with three channels, so results are
 * opaque whatever the input alpha.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LanraTec
{
	public static class ColorExtensions
	{
		/// <summary>
		/// Computes one RGB channel from a hue shifted by a third for red and blue. A single add or
		/// subtract of 1 brings hues in -1/3 to 4/3 back into 0 to 1. m1 and m2 are the low and
		/// high channel levels computed in HSLToColor.
		/// </summary>
		private static byte ConvertHue(float hue, float m1, float m2)
		{
			if (hue < 0)
			{
				hue += 1.0f;
			}
			else if (hue > 1)
			{
				hue -= 1.0f;
			}
			float color = 0;
			if (6.0f * hue < 1)
			{
				color = (m1 + (m2 - m1) * hue * 6.0f);
			}
			else if (2.0f * hue < 1)
			{
				color = m2;
			}
			else if (3.0f * hue < 2)
			{
				color = (m1 + (m2 - m1) * (2.0f / 3.0f - hue) * 6.0f);
			}
			else
			{
				color = m1;
			}
			return (byte)System.Math.Round(255 * color);
		}

		private static void HSLToColor(float hue, float saturation, float lightness, out Color color)
		{
			byte r = 0;
			byte g = 0;
			byte b = 0;

			// With zero saturation all three channels equal the lightness; for example, 0.5 gives
			// the grey 128, 128, 128.
			if (saturation == 0.0f)
			{
				byte l = (byte)System.Math.Round(255 * lightness);
				b = l;
				g = l;
				r = l;
			}
			else
			{
				float v1 = 0;
				float v2 = 0;

				if (lightness <= .5f)
				{
					v2 = lightness * (1.0f + saturation);
				}
				else
				{
					v2 = (lightness + saturation) - (lightness * saturation);
				}
				v1 = (2.0f * lightness) - v2;

				float third = 1.0f / 3.0f;
				// Tracing pure red: hue 0, saturation 1 and lightness 0.5 give v2 = 1 and v1 = 0.
				// Red uses hue 1/3 and takes m2; green uses 0 and takes m1; blue wraps -1/3 to 2/3
				// and takes m1. The result is 255, 0, 0.
				r = ConvertHue(hue + third, v1, v2);
				g = ConvertHue(hue, v1, v2);
				b = ConvertHue(hue - third, v1, v2);
			}
			color = Color.FromArgb((int)r, (int)g, (int)b);
		}

		private static void ColorToHSL(Color color, out float hue, out float saturation, out float lightness)
		{
			float r = (float)color.R / 0xFF;
			float g = (float)color.G / 0xFF;
			float b = (float)color.B / 0xFF;

			float min = System.Math.Min(r, System.Math.Min(g, b));
			float max = System.Math.Max(r, System.Math.Max(g, b));

			lightness = (min + max) / 2;

			// Equal channels are grey, which has no hue, so both values are set to 0 and the
			// division by dif below is never reached.
			if (min == max)
			{
				hue = 0f;
				saturation = 0f;
			}
			else
			{
				float dif = max - min;

				if (lightness < 0.5f)
				{
					saturation = dif / (max + min);
				}
				else
				{
					saturation = dif / (2.0f - max - min);
				}

				// Hue is first measured in sixths of the circle, starting from whichever channel
				// is largest, then divided by 6. A negative result, as when red is largest and
				// blue exceeds green, is wrapped by adding 1.
				if (r == max)
				{
					hue = (g - b) / dif;
				}
				else if (g == max)
				{
					hue = 2.0f + (b - r) / dif;
				}
				else
				{
					hue = 4.0f + (r - g) / dif;
				}
				hue /= 6.0f;

				if (hue < 0)
				{
					hue += 1.0f;
				}
			}
		}

		//Color
		public static Color FromAhsl(this Color color, float hue, float saturation, float lightness)
		{
			Color newColor;
			HSLToColor(hue, saturation, lightness, out newColor);
			return newColor;
		}

		//Color method
		public static void GetHSLValues(this Color color, out float hue, out float saturation, out float lightness)
		{
			ColorToHSL(color, out hue, out saturation, out lightness);
		}

		//Color method
		public static float Lightness(this Color color)
		{
			float r = (float)color.R / 0xFF;
			float g = (float)color.G / 0xFF;
			float b = (float)color.B / 0xFF;

			float min = System.Math.Min(r, System.Math.Min(g, b));
			float max = System.Math.Max(r, System.Math.Max(g, b));

			return (min + max) / 2;
		}

		//Color method
		public static float Saturation(this Color color)
		{
			float r = (float)color.R / 0xFF;
			float g = (float)color.G / 0xFF;
			float b = (float)color.B / 0xFF;

			float min = System.Math.Min(r, System.Math.Min(g, b));
			float max = System.Math.Max(r, System.Math.Max(g, b));

			float Lightness = (min + max) / 2;

			if (min == max)
			{
				return 0f;
			}
			else
			{
				float dif = max - min;

				if (Lightness < 0.5f)
				{
					return dif / (max + min);
				}
				else
				{
					return dif / (2.0f - max - min);
				}
			}
		}

		//Color method
		public static float Hue(this Color color)
		{
			float r = (float)color.R / 0xFF;
			float g = (float)color.G / 0xFF;
			float b = (float)color.B / 0xFF;

			float min = System.Math.Min(r, System.Math.Min(g, b));
			float max = System.Math.Max(r, System.Math.Max(g, b));

			float lightness = (min + max) / 2;

			if (min == max)
			{
				return 0f;
			}
			else
			{
				float dif = max - min;

				float hue;
				if (r == max)
				{
					hue = (g - b) / dif;
				}
				else if (g == max)
				{
					hue = 2.0f + (b - r) / dif;
				}
				else
				{
					hue = 4.0f + (r - g) / dif;
				}
				hue /= 6.0f;

				if (hue < 0)
				{
					hue += 1.0f;
				}
				return hue;
			}
		}

		//Color static
		public static Color ToBlendedColor(this Color color, Color BlendColor, float Percent)
		{
			// Percent is clamped to 0 to 1 and is the weight of BlendColor: with a red channel of
			// 200, a BlendColor red of 100 and Percent 0.25, red becomes 0.25*100 + 0.75*200 =
			// 175.
			Percent = Percent < 0 ? 0 : Percent > 1 ? 1 : Percent;

			float mix = 1 - Percent;

			byte r = (byte)System.Math.Round(Percent * (float)BlendColor.R + mix * (float)color.R);
			byte g = (byte)System.Math.Round(Percent * (float)BlendColor.G + mix * (float)color.G);
			byte b = (byte)System.Math.Round(Percent * (float)BlendColor.B + mix * (float)color.B);

			return Color.FromArgb(r, g, b);
		}

		//Color static
		public static Color ToLighterColor(this Color color, float Percent)
		{
			Percent = Percent < 0 ? 0 : Percent > 1 ? 1 : Percent;

			float hue;
			float saturation;
			float lightness;
			GetHSLValues(color, out hue, out saturation, out lightness);

			// Moves lightness the given fraction of the way toward 1: lightness 0.4 with Percent
			// 0.5 becomes 0.7. The clamp keeps the result within 0 to 1, so HSLToColor gets a
			// value in range.
			float newLightness = lightness + ((1f - lightness) * Percent);

			Color newColor;
			HSLToColor(hue, saturation, newLightness, out newColor);

			return newColor;
		}

		//Color static
		public static Color ToDarkerColor(this Color color, float Percent)
		{
			Percent = Percent < 0 ? 0 : Percent > 1 ? 1 : Percent;

			float hue;
			float saturation;
			float lightness;
			GetHSLValues(color, out hue, out saturation, out lightness);

			// Scales lightness toward 0: 0.4 with Percent 0.5 becomes 0.2, and Percent 1 gives
			// black.
			float newLightness = lightness * (1f - Percent);

			Color newColor;
			HSLToColor(hue, saturation, newLightness, out newColor);

			return newColor;
		}
	}
}
