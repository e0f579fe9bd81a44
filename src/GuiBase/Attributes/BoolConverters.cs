using System;
using System.ComponentModel;
using System.Globalization;
using DE.Velmerix.UniConf.GuiBase.Properties;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Shows a bool as one of two texts and offers both in a drop-down.
    /// </summary>
    public abstract class BoolTextConverter : BooleanConverter
    {
        protected abstract string TrueText { get; }
        protected abstract string FalseText { get; }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool b)
                return b ? TrueText : FalseText;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                if (text == TrueText)
                    return true;
                if (text == FalseText)
                    return false;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Yes / No.
    /// </summary>
    public class BoolYesNoConverter : BoolTextConverter
    {
        protected override string TrueText => GuiBaseResources.Yes;
        protected override string FalseText => GuiBaseResources.No;
    }

    /// <summary>
    /// Active / Inactive.
    /// </summary>
    public class BoolActiveInactiveConverter : BoolTextConverter
    {
        protected override string TrueText => GuiBaseResources.Active;
        protected override string FalseText => GuiBaseResources.Inactive;
    }

    /// <summary>
    /// Shows the value as text that cannot be typed over; an editor still may change it.
    /// </summary>
    public class ReadOnlyDisplayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }
}
