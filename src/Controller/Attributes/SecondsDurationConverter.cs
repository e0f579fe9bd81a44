/*
 * Converts a second count held in a uint to and from readable duration text. It follows the same
 * scheme as the 64-bit seconds converter but derives from the uint string converter. uint.MaxValue
 * is reserved for the localized "infinite" text. Other values are split into days, hours, minutes
 * and seconds, and the nonzero parts are joined with spaces. Parsed text is either a bare number
 * or number/unit pairs with d, h, min and s, summed in uint arithmetic.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;

using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Attributes
{
    public class SecondsDurationConverter : UIntStringConverter
    {
        protected override object GetStringValue(uint p)
        {
            if (p == uint.MaxValue)
            {
                return GetInfiniteValue();
            }
            // Example: 3661 s gives 0 d, 1 h (3600), 1 min (60) and 1 s, so the text is "1 h 1 min
            // 1 s".
            uint days = p / (24 * 60 * 60);
            uint hours = (p % (24 * 60 * 60)) / (60 * 60);
            uint minutes = (p % (60 * 60)) / 60;
            uint seconds = p % 60;
            StringBuilder sb = new StringBuilder(240);
            // Marks that a part has been written, so separating spaces go only between parts.
            bool appended = false;
            if (days != 0)
            {
                sb.AppendFormat("{0} d", days.ToString());
                appended = true;
            }
            if (hours != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} h", hours.ToString());
                appended = true;
            }
            if (minutes != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} min", minutes.ToString());
                appended = true;
            }
            // Zero has no other parts, so this branch writes "0 s" and the result is never empty.
            if (seconds != 0 || appended == false)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} s", seconds.ToString());
            }
            return sb.ToString();
        }

        public static string GetInfiniteValue()
        {
            // The resources are keyed on this class's own type. The 64-bit converter uses the same
            // type, so both show one shared "infinite" string for the current UI culture.
            ResourceManager rm = new ResourceManager(typeof(SecondsDurationConverter));
            return rm.GetString("infinite");
        }

        protected override object GetUIntValue(string vs)
        {
            if (string.IsNullOrEmpty(vs))
            {
                throw new ArgumentNullException("A value must be given");
            }
            if (vs == GetInfiniteValue())
            {
                return uint.MaxValue;
            }
            // Digit runs and letter runs become tokens and all other characters are skipped; text
            // with no such runs returns 0.
            MatchCollection mc = Regex.Matches(vs, "\\d{1,}|[a-zA-Zµ]{1,}");
            if (mc.Count == 1)
            {
                // A lone token is a bare second count. uint.Parse throws an OverflowException
                // above 4294967295 and a FormatException for a unit without a number.
                return uint.Parse(mc[0].Value);
            }
            if (mc.Count % 2 == 1)
            {
                throw new ArgumentException("Pairs number/unit required.");
            }
            uint aggregateValue = 0;
            for (int i = 0; i < mc.Count; i += 2)
            {
                uint factor = uint.Parse(mc[i].Value);
                // Units are lower-cased, so "H" and "h" both mean hours. Example: "1 d 12 h" gives
                // 86400 + 12 × 3600 = 129600.
                switch (mc[i + 1].Value.ToLowerInvariant())
                {
                    case "s":
                        break;
                    case "d":
                        factor *= 24 * 60 * 60;
                        break;
                    case "h":
                        factor *= 60 * 60;
                        break;
                    case "min":
                        factor *= 60;
                        break;
                    default:
                        throw new ArgumentException("Unit not supported.");
                }
                aggregateValue += factor;
            }
            return aggregateValue;
        }

        /// <summary>
        /// False: the converter supplies no list of standard values to choose from.
        /// </summary>
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
