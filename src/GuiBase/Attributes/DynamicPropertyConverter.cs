using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DE.Velmerix.UniConf.Gui.View.Attributes;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Expandable converter for the objects shown in the property grid: orders the properties by
    /// <see cref="PropertyOrderAttribute"/>, takes category and display names from the resources
    /// of the owner (or of its <see cref="GlobalizedTypeAttribute"/> type; a missing key shows the
    /// key itself) and lets each <see cref="PropertyAttributesProviderAttribute"/> method hide a
    /// property or make it read-only.
    /// </summary>
    public class DynamicPropertyConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            Type type = value.GetType();
            Type resType = type.GetCustomAttribute<GlobalizedTypeAttribute>()?.Type ?? type;
            RecursiveResourceManager res = new RecursiveResourceManager(resType);
            var shown = new List<(int order, PropertyDescriptor pd, bool readOnly)>();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attributes, true))
            {
                PropertyAttributes pa = new PropertyAttributes { Name = pd.Name, IsReadOnly = pd.IsReadOnly };
                string provider = (pd.Attributes[typeof(PropertyAttributesProviderAttribute)] as PropertyAttributesProviderAttribute)?.Name;
                MethodInfo method = provider == null ? null : type.GetMethods().FirstOrDefault(
                    m => m.GetCustomAttributes<PropertyAttributesProviderAttribute>().Any(a => a.Name == provider));
                method?.Invoke(value, new object[] { pa });
                if (!pa.IsBrowsable)
                    continue;
                int order = (pd.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute)?.Order ?? int.MaxValue;
                shown.Add((order, pd, pa.IsReadOnly));
            }
            PropertyDescriptor[] rows = shown.OrderBy(s => s.order)
                .Select((s, i) => (PropertyDescriptor)new DynamicPropertyDescriptor(s.pd, shown.Count - i, s.readOnly, res)).ToArray();
            return new PropertyDescriptorCollection(rows);
        }

        /// <summary>
        /// A property as the grid shows it: translated names, the provider's read-only state, bold
        /// by <see cref="BoldPropertyAttribute"/> and the text of <see cref="NullValueDisplayAttribute"/>
        /// for null. Mono's grid sorts the rows by their label: as many zero-width spaces in front of
        /// it as rows follow keep them in the order of <see cref="PropertyOrderAttribute"/>.
        /// </summary>
        private class DynamicPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor pd;
            private readonly int rank;
            private readonly bool readOnly;
            private readonly RecursiveResourceManager res;

            public DynamicPropertyDescriptor(PropertyDescriptor pd, int rank, bool readOnly, RecursiveResourceManager res)
                : base(pd)
            {
                this.pd = pd;
                this.rank = rank;
                this.readOnly = readOnly;
                this.res = res;
            }

            private string Translate(string key)
            {
                return res.GetString(key) ?? key;
            }

            public override string Category => Translate(pd.Category);
            public override string DisplayName => new string('\u200B', rank) + Translate(pd.DisplayName);
            public override string Description => pd.Description;
            public override bool IsReadOnly => readOnly;
            public override Type ComponentType => pd.ComponentType;
            public override Type PropertyType => pd.PropertyType;

            public override TypeConverter Converter
            {
                get
                {
                    NullValueDisplayAttribute nullDisplay = pd.Attributes[typeof(NullValueDisplayAttribute)] as NullValueDisplayAttribute;
                    return nullDisplay == null ? pd.Converter : new NullValueConverter(pd.Converter, Translate(nullDisplay.ResKey));
                }
            }

            public override bool CanResetValue(object component) => pd.CanResetValue(component);
            public override object GetValue(object component) => pd.GetValue(component);
            public override void ResetValue(object component) => pd.ResetValue(component);
            public override void SetValue(object component, object value) => pd.SetValue(component, value);

            public override bool ShouldSerializeValue(object component)
            {
                BoldPropertyAttribute bold = pd.Attributes[typeof(BoldPropertyAttribute)] as BoldPropertyAttribute;
                if (bold != null)
                    return bold.Bold;
                return pd.Attributes[typeof(DefaultValueAttribute)] != null && pd.ShouldSerializeValue(component);
            }
        }

        /// <summary>
        /// Shows a text for a null value and hands everything else on.
        /// </summary>
        private class NullValueConverter : TypeConverter
        {
            private readonly TypeConverter inner;
            private readonly string nullText;

            public NullValueConverter(TypeConverter inner, string nullText)
            {
                this.inner = inner;
                this.nullText = nullText;
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(string) || inner.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value == null)
                    return nullText;
                return inner.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
