/*
 * Lets a property grid show an integer API level as the firmware version text of one device family
 * and turn an edited text back into an API level. The abstract base does both conversions; each
 * subclass supplies the single-level lookup and the full table of its family from ApiLevels.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using DE.Velmerix.UniConf.Gui.Controller.Constants;

namespace DE.Velmerix.UniConf.Gui.View.Attributes
{
    /// <summary>
    /// Shows an API level as the firmware version of a device family and reads it back from
    /// that text.
    /// </summary>
    public abstract class FwVersConverter : TypeConverter
    {
        protected abstract string FwVers(int apiLevel);

        protected abstract DataTable FwVersTable();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Reverse lookup: the text is compared exactly, case included, with each row's
                // display column; the first matching row's value column is returned as stored.
                foreach (DataRow row in FwVersTable().Rows)
                {
                    if ((string)row[ApiLevels.DisplayMember] == text)
                        return row[ApiLevels.ValueMember];
                }
                // Text that matches no row is read as a plain number in the current culture, so
                // "12" gives 12; any other text makes int.Parse throw FormatException.
                return int.Parse(text, CultureInfo.CurrentCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only int values become version text; every other value or target type goes to the
            // base converter.
            if (destinationType == typeof(string) && value is int level)
                return FwVers(level);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class UC2P_FwVersConverter : FwVersConverter
    {
        protected override string FwVers(int apiLevel) => ApiLevels.UC2P_FwVers(apiLevel);
        protected override DataTable FwVersTable() => ApiLevels.UC2P_FwVersTable(true);
    }

    public class UC2PSsl_FwVersConverter : FwVersConverter
    {
        protected override string FwVers(int apiLevel) => ApiLevels.UC2PSsl_FwVers(apiLevel);
        protected override DataTable FwVersTable() => ApiLevels.UC2PSsl_FwVersTable(true);
    }

    public class UC3_FwVersConverter : FwVersConverter
    {
        protected override string FwVers(int apiLevel) => ApiLevels.UC3_FwVers(apiLevel);
        protected override DataTable FwVersTable() => ApiLevels.UC3_FwVersTable(true);
    }
}
