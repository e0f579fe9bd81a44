using System;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Marks an enum member that the enum converters leave out of their lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class InvisibleFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks an enum member that a selection shows although a filter would leave it out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class VisibleFieldAttribute : Attribute
    {
    }
}
