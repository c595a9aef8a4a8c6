using System;
using System.Collections.Generic;

namespace FirstMileInterface
{
    /// <summary>
    /// Base for reply types. Provides parsers that split delimited key/value text into
    /// case-insensitive dictionaries.
    /// </summary>
    public class DataContainer
    {
        /// <summary>
        /// The name match is case-sensitive, unlike the direct Enum.TryParse calls in
        /// CreditCardFormResult. Returns null when the name does not match.
        /// </summary>
        protected static T? ParseEnum<T>(string value)
            where T : struct
        {
            return Enum.TryParse<T>(value, out var result) ? (T?)result : null;
        }
        /// <summary>
        /// Parses KVP’s seperated by <c>\r\n</c> in key=value format.
        /// </summary>
        /// <remarks>
        /// Entries without a key get a <c>Keyless-{zero-based index}</c> key.
        /// </remarks>
        /// <param name="data">Multi-line key-value data to parse.</param>
        /// <returns>Dictionary of parsed keys and values, with case-insensitive keys.</returns>
        protected static Dictionary<string, string> ParseMultiLineKeyValues(string data)
        {
            // Case-insensitive keys mean that "Amount" and "AMOUNT" are the same entry, so if both
            // appear, Add throws.
            var results = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            ReadOnlySpan<char> buffer = data.AsSpan();
            var keyless = 0;
            while (buffer.Length > 0)
            {
                // Only '\r' is searched for. The '\n' that follows it is skipped by the +2 below.
                var index = buffer.IndexOf('\r');
                var item = index == -1 ? buffer : buffer.Slice(0, index);
                var key = item.IndexOf('=');
                if (key == -1)
                {
                    // Example: for "A=1\r\nfoo", the line "foo" is entry 1, so it gets the key
                    // "Keyless-1".
                    results.Add($"Keyless-{keyless}", new string(item.ToArray()));
                }
                else
                {
                    // Only the first '=' separates key and value, so "K=a=b" gives the value
                    // "a=b".
                    results.Add(new string(item.Slice(0, key).ToArray()), new string(item.Slice(key + 1).ToArray()));
                }
                // The counter counts every entry, keyed or not. That is why keyless names carry
                // the entry's position rather than a running count of keyless entries.
                keyless++;
                // Assumes every '\r' is followed by exactly one more character. A trailing lone
                // '\r' would make the slice run past the end and throw.
                buffer = index == -1 ? ReadOnlySpan<char>.Empty : buffer.Slice(item.Length + 2);
            }
            return results;
        }
        /// <summary>
        /// Parses KVP seperated by <c>/</c> in key:value format.
        /// </summary>
        /// <remarks>
        /// Entries without a key get a <c>Keyless-{zero-based index}</c> key.
        /// </remarks>
        /// <param name="data">Slash seperated data to parse.</param>
        /// <returns>Dictionary or parsed data with case-insensitive keys.</returns>
        protected static Dictionary<string, string> ParseKeyValues(string data)
        {
            var results = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            ReadOnlySpan<char> buffer = data.AsSpan();
            var keyless = 0;
            while (buffer.Length > 0)
            {
                var index = buffer.IndexOf('/');
                var item = index == -1 ? buffer : buffer.Slice(0, index);
                var key = item.IndexOf(':');
                if (key == -1)
                {
                    results.Add($"Keyless-{keyless}", new string(item.ToArray()));
                }
                else
                {
                    // Only the first ':' splits the entry, so "T:12:30" gives the value "12:30".
                    results.Add(new string(item.Slice(0, key).ToArray()), new string(item.Slice(key + 1).ToArray()));
                }
                keyless++;
                // Skips one delimiter character. Empty entries between doubled '/' are added as
                // keyless entries with empty values.
                buffer = index == -1 ? ReadOnlySpan<char>.Empty : buffer.Slice(index + 1);
            }
            return results;
        }
        /// <summary>
        /// Parses KVP’s seperated by <c>|</c> in key:value format.
        /// </summary>
        /// <remarks>
        /// Entries without a key get a <c>Keyless-{zero-based index}</c> key.
        /// </remarks>
        /// <param name="data">Pipe seperated data to parse.</param>
        /// <returns>Dictionary or parsed data with case-insensitive keys.</returns>
        protected static Dictionary<string, string> ParsePipedKeyValues(string data)
        {
            var results = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            ReadOnlySpan<char> buffer = data.AsSpan();
            var keyless = 0;
            while (buffer.Length > 0)
            {
                var index = buffer.IndexOf('|');
                var item = index == -1 ? buffer : buffer.Slice(0, index);
                var key = item.IndexOf(':');
                if (key == -1)
                {
                    results.Add($"Keyless-{keyless}", new string(item.ToArray()));
                }
                else
                {
                    results.Add(new string(item.Slice(0, key).ToArray()), new string(item.Slice(key + 1).ToArray()));
                }
                keyless++;
                // Here the delimiter is a single '|', so only one character is skipped.
                buffer = index == -1 ? ReadOnlySpan<char>.Empty : buffer.Slice(index + 1);
            }
            return results;
        }
    }
}
