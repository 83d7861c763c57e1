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
    /// <summary>
    /// Provides a simple interface for changing the properties of a Color.
    /// </summary>
    public static class ColorExtensions
    {
        #region Hue conversion
        /// <summary>
        /// Converts the specified hue.
        /// </summary>
        /// <param name="hue">The hue.</param>
        /// <param name="m1">The m1.</param>
        /// <param name="m2">The m2.</param>
        static byte ConvertHue(float hue, float m1, float m2)
        {
            // For hue in 0..1 the callers pass hue ± 1/3, giving a range of -1/3 to 4/3. One wrap
            // by a whole turn brings that back into 0..1. Values further out are not wrapped
            // again.
            if (hue < 0)
            {
                hue++;
            }
            else
            {
                if (hue > 1)
                {
                    hue--;
                }
            }
            float val = 0;
            // This is a piecewise curve. It ramps from m1 to m2 over the first sixth, stays at m2
            // until 1/2, ramps back down until 2/3, then stays at m1. With m1=0, m2=1 and
            // hue=1/12, val is 0.5, which gives 128.
            if (6 * hue < 1)
            {
                val = m1 + (m2 - m1) * hue * 6;
            }
            else
            {
                if (2 * hue < 1)
                {
                    val = m2;
                }
                else
                {
                    if (3 * hue < 2)
                    {
                        // 0.666666666666666f stands for 2/3, the point where the falling ramp
                        // reaches m1.
                        val = m1 + (m2 - m1) * (0.666666666666666f - hue) * 6;
                    }
                    else
                    {
                        val = m1;
                    }
                }
            }
            // Nothing here clamps val, so hue, saturation and lightness are expected to lie within
            // 0..1.
            return (byte)Math.Round(255 * val);
        }
        #endregion

        #region HSL Conversion
        /// <summary>
        /// Converts an HSL color value into a Color
        /// </summary>
        /// <param name="hue">Hue component of the HSL color</param>
        /// <param name="saturation">Saturation component of the HSL color</param>
        /// <param name="lightness">Lightness component of the HSL color</param>
        /// <param name="color">The OUT parameter that will contain the resulting color</param>
        static void HSLToColor(float hue, float saturation, float lightness, out Color color)
        {
            byte r = 0;
            byte g = 0;
            byte b = 0;
            // Zero saturation is a grey. Every channel takes the lightness and the hue is ignored,
            // so lightness 0.5 gives (128,128,128).
            if (saturation == 0)
            {
                byte val = (byte)Math.Round(255 * lightness);
                b = val;
                g = val;
                r = val;
            }
            else
            {
                float v1 = 0, v2 = 0;
                // v2 is the brightest channel and v1 the darkest, and they average to the
                // lightness. For lightness 0.25 and saturation 1, v2 is 0.5 and v1 is 0.
                if (lightness <= 0.5f)
                {
                    v2 = lightness * (1 + saturation);
                }
                else
                {
                    v2 = (lightness + saturation) - (lightness * saturation);
                }
                v1 = 2 * lightness - v2;
                float third = 1.0f / 3.0f;
                // Red is shifted by +1/3 and blue by -1/3, so hue 0 yields pure red. Red lands on
                // the m2 plateau while green and blue get m1.
                // Tracing pure red: hue 0, saturation 1 and lightness 0.5 give v2 = 1 and v1 = 0.
                // Red uses hue 1/3 and takes m2; green uses 0 and takes m1; blue wraps -1/3 to 2/3
                // and takes m1. The result is 255, 0, 0.
                r = ConvertHue(hue + third, v1, v2);
                g = ConvertHue(hue, v1, v2);
                b = ConvertHue(hue - third, v1, v2);
            }
            // FromArgb with three components always gives alpha 255.
            color = Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Converts a color to its HSL-values
        /// </summary>
        /// <param name="color">The color that should be converted</param>
        /// <param name="hue">The resulting hue of the color</param>
        /// <param name="saturation">The resulting saturation of the color</param>
        /// <param name="lightness">The resulting lightness of the color</param>
        static void ColorToHSL(Color color, out float hue, out float saturation, out float lightness)
        {
            // The outputs all lie within 0..1, with hue below 1. For example, (255,0,0) gives hue
            // 0, saturation 1 and lightness 0.5.
            float r = color.R / 255f;
            float g = color.G / 255f;
            float b = color.B / 255f;
            float min = Math.Min(r, Math.Min(g, b));
            float max = Math.Max(r, Math.Max(g, b));
            lightness = (min + max) / 2f;
            // if all colors are the same, this must be
            // a grey
            if (min == max)
            {
                hue = 0;
                saturation = 0;
            }
            else
            {
                float delta = max - min;
                // The denominator switches at lightness 0.5 so that saturation stays within 0..1
                // for both dark and light colours.
                if (lightness < 0.5)
                {
                    saturation = delta / (max + min);
                }
                else
                {
                    saturation = delta / (2f - max - min);
                }
                // Each whole unit here is one sixth of the hue circle. For example, (0,255,0) has
                // green as the maximum and gives 2, which becomes 1/3 after dividing by 6.
                if (r == max)
                {
                    hue = (g - b) / delta;
                }
                else
                {
                    if (g == max)
                    {
                        hue = 2 + ((b - r) / delta);
                    }
                    else
                    {
                        hue = 4 + ((r - g) / delta);
                    }
                }
                hue = hue / 6f;
                // A red maximum with blue above green gives a negative value. For example,
                // (255,0,255) gives -1/6, which wraps to 5/6.
                if (hue < 0)
                {
                    hue = hue + 1;
                }
            }
        }

        //Color
        /// <summary>
        /// Creates a Color from the entered HSL values
        /// </summary>
        /// <param name="color">The color to change</param>
        /// <param name="hue">The hue of the new color</param>
        /// <param name="saturation">The saturation of the new color</param>
        /// <param name="lightness">The lightness of the new color</param>
        /// <returns>An opaque Color with the new color properties.</returns>
        public static Color FromAhsl(this Color color, float hue, float saturation, float lightness)
        {
            // The incoming color is ignored. Only the HSL arguments shape the result, which is
            // always opaque.
            HSLToColor(hue, saturation, lightness, out color);
            return color;
        }

        //Color method
        /// <summary>
        /// Gets the HSL values used to create a Color
        /// </summary>
        /// <param name="color">The color to break down</param>
        /// <param name="hue">The hue of the original</param>
        /// <param name="saturation">The saturation of the original</param>
        /// <param name="lightness">The lightness of the original</param>
        public static void GetHSLValues(this Color color, out float hue, out float saturation, out float lightness)
        {
            ColorToHSL(color, out hue, out saturation, out lightness);
        }
        #endregion

        #region Color Attributes
        //Color method
        /// <summary>
        /// Gets the lightness of the source color
        /// </summary>
        /// <param name="color">The color to test</param>
        /// <returns>A value between 0 and 1</returns>
        public static float Lightness(this Color color)
        {
            // This repeats the formula in ColorToHSL; keep the two in step. Alpha is not
            // considered.
            float r = color.R / 255f;
            float g = color.G / 255f;
            float b = color.B / 255f;
            float min = Math.Min(r, Math.Min(g, b));
            float max = Math.Max(r, Math.Max(g, b));
            return (min + max) / 2f;
        }

        //Color method
        /// <summary>
        /// Gets the saturation of the source color
        /// </summary>
        /// <param name="color">The color to test</param>
        /// <returns>A value between 0 and 1</returns>
        public static float Saturation(this Color color)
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

                if (lightness < 0.5f)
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
        /// <summary>
        /// Gets the hue of the specified Color
        /// </summary>
        /// <param name="color">The color to test</param>
        /// <returns>A value between 0 and 1</returns>
        public static float Hue(this Color color)
        {
            float r = (float)color.R / 0xFF;
            float g = (float)color.G / 0xFF;
            float b = (float)color.B / 0xFF;

            float min = System.Math.Min(r, System.Math.Min(g, b));
            float max = System.Math.Max(r, System.Math.Max(g, b));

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
        #endregion

        #region Blending

        //Color static
        /// <summary>
        /// Blends the specified colors together.
        /// </summary>
        /// <param name="color">Color to blend the other color onto.</param>
        /// <param name="BlendColor">Color to blend onto the source color.</param>
        /// <param name="Percent">How much of BlendColor to use, between 0 and 1.</param>
        /// <returns>The blended colors.</returns>
        public static Color ToBlendedColor(this Color color, Color BlendColor, float Percent)
        {
            // Percent is clamped to 0..1. At 0 the result is the source RGB, and at 1 it is
            // BlendColor; the alpha of both is dropped. Blending black onto white at 0.25 gives
            // 0.75 * 255 = 191.25, which rounds to 191.
            Percent = Percent < 0 ? 0 : Percent > 1 ? 1 : Percent;
            // Percent is clamped to 0 to 1 and is the weight of BlendColor: with a red channel of
            // 200, a BlendColor red of 100 and Percent 0.25, red becomes 0.25*100 + 0.75*200 =
            // 175.
            float sourcePercent = 1 - Percent;
            byte red = (byte)Math.Round(Percent * BlendColor.R + sourcePercent * color.R);
            byte green = (byte)Math.Round(Percent * BlendColor.G + sourcePercent * color.G);
            byte blue = (byte)Math.Round(Percent * BlendColor.B + sourcePercent * color.B);
            return Color.FromArgb(red, green, blue);
        }

        //Color static
        /// <summary>
        /// Creates a lighter color.
        /// </summary>
        /// <param name="color">Color to correct.</param>
        /// <param name="Percent">How far to move the lightness towards white, between 0 and 1.</param>
        /// <returns>
        /// Corrected <see cref="Color"/> structure.
        /// </returns>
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
        /// <summary>
        /// Creates a darker color.
        /// </summary>
        /// <param name="color">Color to correct.</param>
        /// <param name="Percent">How far to move the lightness towards black, between 0 and 1.</param>
        /// <returns>
        /// Corrected <see cref="Color"/> structure.
        /// </returns>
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
        #endregion
    }
}
