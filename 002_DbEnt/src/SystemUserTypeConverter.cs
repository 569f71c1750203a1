/*
 * Lets TypeDescriptor-based code turn strings into SystemUser values and back. Strings go through
 * the SystemUser(string) constructor, SystemUser values go through ToString, and every other case
 * is left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DbEnt
{
    /// <summary>
    /// SystemUser 与它的文字形式(C12, L3, U5)互转
    /// </summary>
    public class SystemUserTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            // A null value is not a string, so it falls through to the base method, which throws
            // NotSupportedException.
            if (text != null) return new SystemUser(text);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SystemUser) return value.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
