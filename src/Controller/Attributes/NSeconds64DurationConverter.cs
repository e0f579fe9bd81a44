/*
 * Converts a nanosecond count held in a ulong to and from readable duration text. It replaces only
 * the two conversion hooks of the seconds converter it derives from and reuses that class's
 * localized "infinite" text. Formatting splits the count into days, hours, minutes, seconds,
 * milliseconds, microseconds and nanoseconds and joins the nonzero parts with single spaces.
 * Parsing cuts the text into runs of digits and runs of letters, reads them as number/unit pairs
 * and sums them in nanoseconds, so formatted output parses back to the same count.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DE.Velmerix.UniConf.Gui.Controller.Attributes
{
    public class NSeconds64DurationConverter : Seconds64DurationConverter
    {
        protected override object GetStringValue64(ulong p)
        {
            // ulong.MaxValue stands for an unlimited duration and is never split into units.
            if (p == ulong.MaxValue)
            {
                return GetInfiniteValue();
            }
            // Each part is the remainder below the next larger unit divided by its own unit size.
            // For example, 3,723,000,000,004 ns gives 0 d, 1 h, 2 min, 3 s, 0 ms, 0 µs and 4 ns,
            // which formats as "1 h 2 min 3 s 4 ns".
            ulong days = p / (24L * 60 * 60 * 1000 * 1000 * 1000);
            ulong hours = (p % (24L * 60 * 60 * 1000 * 1000 * 1000)) / (60L * 60 * 1000 * 1000 * 1000);
            ulong minutes = (p % (60L * 60 * 1000 * 1000 * 1000)) / (60L * 1000 * 1000 * 1000);
            ulong seconds = (p % (60L * 1000 * 1000 * 1000)) / (1000 * 1000 * 1000);
            ulong milliseconds = (p % (1000 * 1000 * 1000)) / (1000 * 1000);
            ulong microseconds = (p % (1000 * 1000)) / 1000;
            ulong nanoseconds = (p % 1000) / 1;
            StringBuilder sb = new StringBuilder(240);
            // Set once any part has been written, so a space goes only between parts and never
            // before the first one.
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
            if (seconds != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} s", seconds.ToString());
                appended = true;
            }
            if (milliseconds != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} ms", milliseconds.ToString());
                appended = true;
            }
            if (microseconds != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} µs", microseconds.ToString());
                appended = true;
            }
            // The nanosecond part is also written when nothing else was, so zero formats as "0 ns"
            // and not as an empty string.
            if (nanoseconds != 0 || appended == false)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} ns", nanoseconds.ToString());
            }
            return sb.ToString();
        }

        protected override object GetUInt64Value(string vs)
        {
            if (string.IsNullOrEmpty(vs))
            {
                throw new ArgumentNullException("A value must be given");
            }
            if (vs == GetInfiniteValue())
            {
                return ulong.MaxValue;
            }
            // The pattern keeps runs of digits and runs of letters (µ included) and skips
            // everything else. So "1h30min" and "1 h, 30 min" both give 1, h, 30, min.
            // Whitespace-only text gives no tokens, skips both checks below and returns 0.
            MatchCollection mc = Regex.Matches(vs, "\\d{1,}|[a-zA-Zµ]{1,}");
            // A lone token is read as a bare nanosecond count; a lone unit such as "s" makes
            // ulong.Parse throw a FormatException.
            if (mc.Count == 1)
            {
                return ulong.Parse(mc[0].Value);
            }
            // An odd token count cannot be split into pairs; a decimal such as "1.5 s" becomes 1,
            // 5, s and is rejected here.
            if (mc.Count % 2 == 1)
            {
                throw new ArgumentException("Pairs number/unit required.");
            }
            ulong aggregateValue = 0;
            // Tokens are taken as number then unit. A swapped order such as "s 1" fails in
            // ulong.Parse on the unit text. Repeated units add up: "1 s 1 s" gives 2,000,000,000.
            for (int i = 0; i < mc.Count; i += 2)
            {
                ulong factor = ulong.Parse(mc[i].Value);
                // Units are compared in lower case, so "MS" counts as milliseconds. "1 h 30 min"
                // gives 3,600,000,000,000 + 1,800,000,000,000 = 5,400,000,000,000 ns.
                switch (mc[i + 1].Value.ToLowerInvariant())
                {
                    case "d":
                        factor *= 24L * 60 * 60 * 1000 * 1000 * 1000;
                        break;
                    case "h":
                        factor *= 60L * 60 * 1000 * 1000 * 1000;
                        break;
                    case "min":
                        factor *= 60L * 1000 * 1000 * 1000;
                        break;
                    case "s":
                        factor *= 1000L * 1000 * 1000;
                        break;
                    case "ms":
                        factor *= 1000L * 1000;
                        break;
                    case "µs":
                        factor *= 1000L;
                        break;
                    case "ns":
                        break;
                    default:
                        throw new ArgumentException("Unit not supported.");
                }
                aggregateValue += factor;
            }
            return aggregateValue;
        }

        /// <summary>
        /// Returning false tells users of this TypeConverter that there is no fixed list of values
        /// to pick from, so the duration is entered as text.
        /// </summary>
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
