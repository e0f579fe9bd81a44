/*
 * Converts a picosecond count held in a ulong to and from readable duration text, with the same
 * layout as the nanosecond converter plus a picosecond unit. It derives from the seconds converter
 * and takes its localized "infinite" text for ulong.MaxValue. Formatting splits the count into
 * eight units from days down to picoseconds and joins the nonzero ones with spaces. Parsing reads
 * number/unit pairs from digit and letter runs and sums them. Every multiplication and addition is
 * checked, so a total that does not fit throws an OverflowException and does not wrap.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DE.Velmerix.UniConf.Gui.Controller.Attributes
{
    public class PSeconds64DurationConverter : Seconds64DurationConverter
    {
        protected override object GetStringValue64(ulong p)
        {
            // Any count equal to ulong.MaxValue formats as the infinite text, including one typed
            // in as the bare number 18446744073709551615.
            if (p == ulong.MaxValue)
            {
                return GetInfiniteValue();
            }
            // The divisors grow by 1000 per unit up to seconds, then by 60, 60 and 24. For
            // example, 1,500,000 ps gives 1 µs, 500 ns and 0 ps, which formats as "1 µs 500 ns".
            ulong days = p / (24L * 60 * 60 * 1000 * 1000 * 1000 * 1000);
            ulong hours = (p % (24L * 60 * 60 * 1000 * 1000 * 1000 * 1000)) / (60L * 60 * 1000 * 1000 * 1000 * 1000);
            ulong minutes = (p % (60L * 60 * 1000 * 1000 * 1000 * 1000)) / (60L * 1000 * 1000 * 1000 * 1000);
            ulong seconds = (p % (60L * 1000 * 1000 * 1000 * 1000)) / (1000L * 1000 * 1000 * 1000);
            ulong milliseconds = (p % (1000L * 1000 * 1000 * 1000)) / (1000 * 1000 * 1000);
            ulong microseconds = (p % (1000 * 1000 * 1000)) / (1000 * 1000);
            ulong nanoseconds = (p % (1000 * 1000)) / 1000;
            ulong picoseconds = (p % 1000) / 1;
            StringBuilder sb = new StringBuilder(240);
            // Set after the first written part, so later parts are preceded by exactly one space.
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
            if (nanoseconds != 0)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} ns", nanoseconds.ToString());
                appended = true;
            }
            // The picosecond part is also written when no other part was, so zero formats as "0
            // ps".
            if (picoseconds != 0 || appended == false)
            {
                if (appended)
                {
                    sb.Append(' ');
                }
                sb.AppendFormat("{0} ps", picoseconds.ToString());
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
            // Splits on digit runs and letter runs only, so spaces and punctuation between them
            // are ignored and "2min5s" parses like "2 min 5 s".
            MatchCollection mc = Regex.Matches(vs, "\\d{1,}|[a-zA-Zµ]{1,}");
            // A single token is a bare picosecond count. Digits beyond the ulong range make
            // ulong.Parse throw an OverflowException, and a lone unit makes it throw a
            // FormatException.
            if (mc.Count == 1)
            {
                return ulong.Parse(mc[0].Value);
            }
            // An odd number of tokens leaves a number without a unit or a unit without a number.
            if (mc.Count % 2 == 1)
            {
                throw new ArgumentException("Pairs number/unit required.");
            }
            ulong aggregateValue = 0;
            for (int i = 0; i < mc.Count; i += 2)
            {
                ulong factor = ulong.Parse(mc[i].Value);
                // Units are lower-cased before matching; "ps" keeps the number as is and "ns"
                // multiplies by 1000.
                switch (mc[i + 1].Value.ToLowerInvariant())
                {
                    case "d":
                        // The multiplication fails here on its own for large counts: 300 d is 300
                        // × 86,400,000,000,000,000, which is about 2.59e19 and above the ulong
                        // limit of about 1.84e19. 200 d still fits (1.728e19).
                        factor = checked(factor * (24L * 60 * 60 * 1000 * 1000 * 1000 * 1000));
                        break;
                    case "h":
                        factor = checked(factor * (60L * 60 * 1000 * 1000 * 1000 * 1000));
                        break;
                    case "min":
                        factor = checked(factor * (60L * 1000 * 1000 * 1000 * 1000));
                        break;
                    case "s":
                        factor = checked(factor * (1000L * 1000 * 1000 * 1000));
                        break;
                    case "ms":
                        factor = checked(factor * (1000L * 1000 * 1000));
                        break;
                    case "µs":
                        factor = checked(factor * (1000L * 1000));
                        break;
                    case "ns":
                        factor = checked(factor * 1000L);
                        break;
                    case "ps":
                        break;
                    default:
                        throw new ArgumentException("Unit not supported.");
                }
                // A day is 8.64e16 ps, so about 213 days already exceed ulong and throw an
                // OverflowException.
                aggregateValue = checked(aggregateValue + factor);
            }
            return aggregateValue;
        }

        /// <summary>
        /// False means the converter offers no list of standard values, so the duration is typed as
        /// free text.
        /// </summary>
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
