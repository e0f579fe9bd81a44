using System;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// On a property: names the provider that decides how the property is shown. On a public
    /// method <c>void X(PropertyAttributes)</c>: marks that method as the provider of this name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class PropertyAttributesProviderAttribute : Attribute
    {
        public PropertyAttributesProviderAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// What a provider method may change for one property. <see cref="Name"/> is the property's
    /// name.
    /// </summary>
    public class PropertyAttributes
    {
        public bool IsBrowsable { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Shows the value of the property in bold (true) or plain (false).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BoldPropertyAttribute : Attribute
    {
        public BoldPropertyAttribute(bool bold)
        {
            Bold = bold;
        }

        public bool Bold { get; }
    }

    /// <summary>
    /// Takes category and display names of a class from the resources of another type, as nested
    /// classes have no resources of their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalizedTypeAttribute : Attribute
    {
        public GlobalizedTypeAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
