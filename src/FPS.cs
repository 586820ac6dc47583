using System;
using System.ComponentModel;
using System.Globalization;
using SR = SubtitleAPI.NET.Resources.Strings;

namespace SubtitleAPI.NET
{
    /// <summary>
    /// Represents FPS value
    /// </summary>
    [TypeConverter(typeof(FPSTypeConverter))]
    public class FPS
    {
        /// <summary>
        /// NTSC frames
        /// </summary>
        public const float NTSC = 23.976f;
        /// <summary>
        /// PAL frames
        /// </summary>
        public const float PAL = 25f;
        /// <summary>
        /// Default value
        /// </summary>
        public const float Default = NTSC;
        /// <summary>
        /// Minimal value
        /// </summary>
        public const float Min = 1f;
        /// <summary>
        /// Maximal value
        /// </summary>
        public const float Max = 999.999f;

        /// <summary>
        /// Creates instance of <see cref="FPS"/> with NTSC = 23.976 frames 
        /// </summary>
        public FPS() : this(Default) { }
        /// <summary>
        /// Creates instance of <see cref="FPS"/> with specified value
        /// </summary>
        /// <param name="fps"></param>
        public FPS(float fps)
        { Value = fps; }
        /// <summary>
        /// Creates instance of <see cref="FPS"/> with specified value
        /// </summary>
        /// <param name="fps"></param>
        public FPS(string fps)
        { Value = Parse(fps); }
        /// <summary>
        /// Creates instance of <see cref="FPS"/> with specified value
        /// </summary>
        /// <param name="fps"></param>
        public FPS(double fps) : this((float)fps) { }
        /// <summary>
        /// Creates instance of <see cref="FPS"/> with specified value
        /// </summary>
        /// <param name="fps"></param>
        public FPS(int fps) : this((float) fps) { }

        /// <summary>
        /// Gets or sets the <see cref="FPS"/> value.
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Implicit conversion "SubtitleAPI.NET.FPS to float"
        /// </summary>
        /// <param name="fps">The <see cref="FPS"/> class instance</param>
        public static implicit operator float(FPS fps)
        {
            // A null FPS throws here, because the conversion reads Value.
            return fps.Value;
        }

        /// <summary>
        /// Implicit conversion "float to SubtitleAPI.NET.FPS"
        /// </summary>
        /// <param name="fps">The value of FPS</param>
        public static implicit operator FPS(float fps)
        {
            return new FPS(fps);
        }

        /// <summary>
        /// A null value, or one outside Min to Max, counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty(FPS fps)
        {
            return fps == null || !IsValid(fps);
        }

        public static bool IsValid(float fps)
        {
            // The negated comparisons keep the bounds inclusive, so 1 and 999.999 are both valid.
            return !(fps < Min) && !(fps > Max);
        }

        /// <summary>
        /// Converts the specified <see cref="System.String"/> to <see cref="FPS"/>. Accepts "NTSC", "PAL" and integer, double values with dot floating separator (.) 
        /// </summary>
        /// <param name="fps"><see cref="System.String"/> that contains "NTSC", "PAL" or integer or double value with dot floating separator</param>
        /// <returns>A <see cref="FPS"/> that represents the value of the specified <see cref="System.String"/> </returns>
        public static FPS Parse(string fps)
        {
            // A null or empty string gives the default NTSC rate. It is not treated as an error.
            if (string.IsNullOrEmpty(fps))
                return Default;

            fps = fps.ToUpperInvariant();

            try
            {
                Func<string, bool> cmp = x => String.Compare(fps, x, StringComparison.InvariantCultureIgnoreCase) == 0;
                // "NTSC" maps to Default, which is 23.976. Numbers use the invariant culture, so
                // "29.97" is parsed with a dot as the separator.
                float result = cmp("NTSC") ? Default : cmp("PAL") ? PAL : float.Parse(fps, CultureInfo.InvariantCulture.NumberFormat);
                if (!IsValid(result)) 
                    throw new ArgumentException(
                        string.Format(SR.ErrorSub_IncorrectFPSValue, Min, Max), "fps");
                
                return new FPS(result);
            }
            catch
            {
                throw new SubtitleAPIException(SR.ErrorSub_InvalidFPSValue, fps);
            }
        }

        /// <summary>
        /// Converts the value of the current object into its equivalent <see cref="System.String"/> representation
        /// </summary>
        /// <returns>The <see cref="System.String"/> representation of the current value</returns>
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }
    }
}
