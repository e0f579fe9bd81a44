/*
 * Converts between uint values and their text for a property grid. ConvertFrom and ConvertTo
 * handle only the string case themselves, through two virtual methods, so a derived converter
 * changes the text format by overriding just those. Every other case goes to TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Converts a <see cref="uint"/> to its text and back; derived converters choose the text.
    /// </summary>
    public class UIntStringConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string text ? GetUIntValue(text) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A value of another type, such as an int or ulong, is not caught here and falls to
            // the base conversion.
            return destinationType == typeof(string) && value is uint number
                ? GetStringValue(number)
                : base.ConvertTo(context, culture, value, destinationType);
        }

        protected virtual object GetStringValue(uint p)
        {
            return p.ToString(CultureInfo.CurrentCulture);
        }

        protected virtual object GetUIntValue(string vs)
        {
            // uint.Parse throws on empty or non-numeric text, or on numbers below zero or above
            // 4294967295, and the exception reaches the caller of ConvertFrom.
            return uint.Parse(vs, CultureInfo.CurrentCulture);
        }
    }
}
