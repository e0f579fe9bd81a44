using System;
using System.Globalization;
using System.Text;

namespace DE.Velmerix.UniConf.GuiBase.Utils
{
    /// <summary>
    /// Checks and comparisons on strings.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// True when the string holds one of the characters in <paramref name="chars"/>.
        /// </summary>
        public static bool HasIllegalChars(this string s, string chars)
        {
            return s != null && s.IndexOfAny(chars.ToCharArray()) >= 0;
        }

        /// <summary>
        /// The number of bytes of the string in UTF-8; 0 for null.
        /// </summary>
        public static int GetBinaryLength(this string s)
        {
            return s == null ? 0 : Encoding.UTF8.GetByteCount(s);
        }

        /// <summary>
        /// Natural order, as the file explorer sorts: runs of digits compare by their number
        /// ("Logger 2" before "Logger 10"), the rest without regard to case.
        /// </summary>
        public static int CompareLogicalTo(this string s, string other)
        {
            if (s == null || other == null)
                return s == null ? (other == null ? 0 : -1) : 1;
            int i = 0, j = 0;
            while (i < s.Length && j < other.Length)
            {
                if (char.IsDigit(s[i]) && char.IsDigit(other[j]))
                {
                    int si = i, sj = j;
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                    while (j < other.Length && char.IsDigit(other[j])) j++;
                    string a = s.Substring(si, i - si).TrimStart('0');
                    string b = other.Substring(sj, j - sj).TrimStart('0');
                    int c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (c != 0)
                        return c;
                }
                else
                {
                    int c = string.Compare(s[i].ToString(), other[j].ToString(), true, CultureInfo.CurrentCulture);
                    if (c != 0)
                        return c;
                    i++;
                    j++;
                }
            }
            return (s.Length - i).CompareTo(other.Length - j);
        }
    }
}
