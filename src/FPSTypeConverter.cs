/*
 * Lets component-model tooling turn FPS values into invariant-culture text and build them from
 * strings or numbers. Strings go through FPS parsing, so "NTSC", "PAL" and out-of-range values
 * behave as they do in FPS.Parse.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SubtitleAPI.NET
{
    /// <summary>
    /// Provides a unified way of converting <see cref="FPS"/> value from one type to another.
    /// </summary>
    public class FPSTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return base.CanConvertTo(destinationType) ? ((FPS)value).ToString() : null;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(float);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Type type = value.GetType();
            // Numbers are first converted to float with the invariant culture, so the double 29.97
            // becomes 29.97f. Any other input type yields null rather than throwing.
            return type == typeof (string) ? new FPS((string) value)
                : (type == typeof(float) || type == typeof(double) || type == typeof(int)) ? new FPS(System.Convert.ToSingle(value, CultureInfo.InvariantCulture))
                    : null;
        }
    }
}
