/*
 * Holds an empty event-args type and a hierarchy of marker attributes for fields of eLoggerType.
 * Two static helpers use reflection to check whether the enum field named by a logger value
 * carries a given marker.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    public class DataLoggerEventArgs : EventArgs
    {
        public DataLoggerEventArgs()
        {
        }
    }

    /// <summary>
    /// The derived marker classes also inherit this usage, so they can only be placed on fields
    /// such as enum members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public class LoggerFamiliyAttribute : Attribute
    {
        public static bool IsUniCan3(eLoggerType? loggerType)
        {
            // A null logger type counts as not belonging to the family.
            if(loggerType is null)
            {
                return false;
            }
            // Looks up the enum field whose name matches the value and collects its attributes of
            // the requested marker type.
            object[] attributes = typeof(eLoggerType).GetMember(loggerType.ToString())[0].GetCustomAttributes(typeof(VelmerixUniCan3Attribute), false);
            return (attributes?.Length ?? 0) > 0;
        }

        public static bool IsIav(eLoggerType? loggerType)
        {
            if(loggerType is null)
            {
                return false;
            }
            object[] attributes = typeof(eLoggerType).GetMember(loggerType.ToString())[0].GetCustomAttributes(typeof(SslLoggerAttribute), false);
            return (attributes?.Length ?? 0) > 0;
        }
    }

    public class VelmerixLoggerAttribute : LoggerFamiliyAttribute
    {
    }

    public class VelmerixUniCan3Attribute : VelmerixLoggerAttribute
    {
    }

    public class SslLoggerAttribute : LoggerFamiliyAttribute
    {
    }

    public class CustomerSpecific : LoggerFamiliyAttribute
    {
    }
}
