using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Shows an enum member by its description: the text of the member's name in the resources of
    /// the enum type (a .resx beside it), else the name. Members marked
    /// <see cref="InvisibleFieldAttribute"/> are not offered; an
    /// <see cref="EnumDescriptionSelectionAttribute"/> narrows the offer further.
    /// </summary>
    public class EnumDescriptionConverter : EnumConverter
    {
        public EnumDescriptionConverter(Type type) : base(type)
        {
        }

        public string GetEnumDescription(Enum value)
        {
            return Describe(value.GetType(), value);
        }

        /// <summary>
        /// All offered members: column 0 "Value" (the member, primary key), column 1 "Description".
        /// </summary>
        public static DataTable GetEnumAsDataTable(Type type)
        {
            DataTable table = new DataTable(type.Name) { Locale = CultureInfo.InvariantCulture };
            table.Columns.Add("Value", type);
            table.Columns.Add("Description", typeof(string));
            table.PrimaryKey = new[] { table.Columns[0] };
            foreach (FieldInfo field in VisibleFields(type))
            {
                object value = field.GetValue(null);
                table.Rows.Add(value, Describe(type, value));
            }
            return table;
        }

        private static IEnumerable<FieldInfo> VisibleFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => !f.IsDefined(typeof(InvisibleFieldAttribute), false));
        }

        private static string Describe(Type type, object value)
        {
            string name = Enum.GetName(type, value);
            if (name == null)
                return value.ToString();
            return new RecursiveResourceManager(type).GetString(name) ?? name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
                return Describe(EnumType, value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                foreach (object member in Enum.GetValues(EnumType))
                {
                    if (Describe(EnumType, member) == text)
                        return member;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The visible members, narrowed by the selection method that the owner of the property
        /// marks with the same <see cref="EnumDescriptionSelectionAttribute"/> name.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IEnumerable<FieldInfo> fields = VisibleFields(EnumType);
            string selection = (context?.PropertyDescriptor?.Attributes[typeof(EnumDescriptionSelectionAttribute)] as EnumDescriptionSelectionAttribute)?.Name;
            MethodInfo method = selection == null || context.Instance == null ? null :
                context.Instance.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.GetCustomAttributes<EnumDescriptionSelectionAttribute>().Any(a => a.Name == selection));
            if (method != null)
            {
                object[] args = new object[method.GetParameters().Length];
                method.Invoke(context.Instance, args);
                bool block = (bool)args[0];
                Type[] attributes = (Type[])args[1];
                object mask = args.Length > 2 ? args[2] : null;
                fields = fields.Where(f => attributes.Any(a => f.IsDefined(a, false)) != block);
                if (mask != null)
                {
                    ulong bits = Convert.ToUInt64(mask, CultureInfo.InvariantCulture);
                    fields = fields.Where(f => (Convert.ToUInt64(f.GetValue(null), CultureInfo.InvariantCulture) & bits) != 0);
                }
            }
            return new StandardValuesCollection(fields.Select(f => f.GetValue(null)).ToArray());
        }
    }

    /// <summary>
    /// Like <see cref="EnumDescriptionConverter"/>, for values that may lie outside the enum (such
    /// as an unknown interface type read from a device): those show their number.
    /// </summary>
    public class EnumNoInvisibleDescriptionConverter : EnumDescriptionConverter
    {
        public EnumNoInvisibleDescriptionConverter(Type type) : base(type)
        {
        }
    }

    /// <summary>
    /// On a property: names the selection of enum members it offers. On a method of the owner,
    /// <c>(out bool block, out Type[] attributes[, out object enumMask])</c>: provides that
    /// selection. block == false keeps only the members that carry one of the attributes (and
    /// share a bit with enumMask); block == true leaves those members out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class EnumDescriptionSelectionAttribute : Attribute
    {
        public EnumDescriptionSelectionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
