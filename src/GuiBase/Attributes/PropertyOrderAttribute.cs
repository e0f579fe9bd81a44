using System;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Position of a property in the property grid; lower numbers come first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }
}
