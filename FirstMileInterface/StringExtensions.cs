/*
 * Appends "/key:value" pairs to a StringBuilder, the slash and colon form that
 * DataContainer.ParseKeyValues splits apart. Every overload skips a null value entirely and
 * returns the same builder, so calls chain.
 */
using System;
using System.Globalization;
using System.Text;

namespace FirstMileInterface
{
    internal static class StringExtensions
    {
        public static StringBuilder Write(this StringBuilder sb, string key, bool? value)
        {
            if (value != null)
            {
                // Booleans are written as digits, so true becomes "/Key:1" and false "/Key:0".
                sb.AppendFormat("/{0}:{1}", key, value.Value ? 1 : 0);
            }
            return sb;
        }
        public static StringBuilder Write(this StringBuilder sb, string key, int? value)
        {
            if (value != null)
            {
                sb.AppendFormat("/{0}:{1}", key, value.Value);
            }
            return sb;
        }
        public static StringBuilder Write(this StringBuilder sb, string key, decimal? value)
        {
            if (value != null)
            {
                // Formatted with the invariant culture, so 12.5 is always written "/Amount:12.5".
                sb.AppendFormat(CultureInfo.InvariantCulture, "/{0}:{1}", key, value.Value);
            }
            return sb;
        }
        public static StringBuilder Write(this StringBuilder sb, string key, string value)
        {
            if (value != null)
            {
                sb.AppendFormat("/{0}:{1}", key, value);
            }
            return sb;
        }
        public static StringBuilder Write(this StringBuilder sb, string key, DateTime? value, string format = "MM-dd-yyyy")
        {
            if (value != null)
            {
                // ToString(format) runs under the current culture. The default pattern writes
                // month, day and four-digit year joined by hyphens.
                sb.AppendFormat("/{0}:{1}", key, value.Value.ToString(format));
            }
            return sb;
        }
        public static StringBuilder Write<T>(this StringBuilder sb, string key, T? value, Func<T, string> formatter = null)
            where T : struct
        {
            if (value != null)
            {
                // A formatter that returns null falls back to ToString(), so 5 with such a
                // formatter is written "/Key:5".
                sb.AppendFormat("/{0}:{1}", key, (formatter != null ? formatter.Invoke(value.Value) : null) ?? value.Value.ToString());
            }
            return sb;
        }
    }
}
