/*
 * Converts a second count held in a ulong to and from readable duration text, and is the base the
 * nanosecond and picosecond converters derive from. Formatting splits the count into days, hours,
 * minutes and seconds and writes the nonzero parts separated by spaces. Parsing accepts a bare
 * number or number/unit pairs with the units d, h, min and s. ulong.MaxValue maps both ways to a
 * localized "infinite" text, which the public static GetInfiniteValue provides for the derived
 * converters as well.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;

using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Attributes
{
    public class Seconds64DurationConverter : UInt64StringConverter
    {
        protected override object GetStringValue64(ulong p)
        {
            if (p == ulong.MaxValue)
            {
                return GetInfiniteValue();
            }
            // Example: 90061 s gives 1 d (86400), 1 h (3600), 1 min (60) and 1 s, so the text is
            // "1 d 1 h 1 min 1 s".
            ulong days = p / (24 * 60 * 60);
            ulong hours = (p % (24 * 60 * 60)) / (60 * 60);
            ulong minutes = (p % (60 * 60)) / 60;
            ulong seconds = p % 60;
            StringBuilder sb = new StringBuilder(240);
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
            // The seconds part is written even when zero if nothing came before it, so 0 formats
            // as "0 s".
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

        /// <summary>
        /// Builds a ResourceManager from the SecondsDurationConverter type, so this converter and
        /// the 32-bit one read the same "infinite" entry. It is looked up on each call for the
        /// current UI culture.
        /// </summary>
        public static string GetInfiniteValue()
        {
            ResourceManager rm = new ResourceManager(typeof(SecondsDurationConverter));
            return rm.GetString("infinite");
        }

        protected override object GetUInt64Value(string vs)
        {
            if (string.IsNullOrEmpty(vs))
            {
                throw new ArgumentNullException("A value must be given");
            }
            // The comparison is exact and case-sensitive, so only the text in the current UI
            // language is recognised as infinite.
            if (vs == GetInfiniteValue())
            {
                return ulong.MaxValue;
            }
            // Runs of digits and runs of letters become tokens and everything else is dropped.
            // Input with neither yields no tokens and a result of 0.
            MatchCollection mc = Regex.Matches(vs, "\\d{1,}|[a-zA-Zµ]{1,}");
            // A single token is a plain second count; a unit alone makes ulong.Parse throw a
            // FormatException.
            if (mc.Count == 1)
            {
                return ulong.Parse(mc[0].Value);
            }
            if (mc.Count % 2 == 1)
            {
                throw new ArgumentException("Pairs number/unit required.");
            }
            ulong aggregateValue = 0;
            for (int i = 0; i < mc.Count; i += 2)
            {
                ulong factor = ulong.Parse(mc[i].Value);
                // Only d, h, min and s are known; "ms" or "w" throws "Unit not supported."
                // Example: "2 d 3 h" gives 2 × 86400 + 3 × 3600 = 183600.
                switch (mc[i + 1].Value.ToLowerInvariant())
                {
                    case "s":
                        break;
                    case "d":
                        factor *= 24L * 60 * 60;
                        break;
                    case "h":
                        factor *= 60L * 60;
                        break;
                    case "min":
                        factor *= 60L;
                        break;
                    default:
                        throw new ArgumentException("Unit not supported.");
                }
                aggregateValue += factor;
            }
            return aggregateValue;
        }

        /// <summary>
        /// False: there is no list of standard values, so the duration is edited as text.
        /// </summary>
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
