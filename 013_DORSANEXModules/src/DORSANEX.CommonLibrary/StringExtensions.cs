/*
 * Parses text into an int or a Guid, and falls back to a default that the caller passes instead of
 * throwing.
 */
using System;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Conversions of text read from the database.</summary>
    public static class StringExtensions
    {
        public static int ToInt(this string value, int defaultValue = 0)
        {
            int result;
            // TryParse fails on null, empty, non-numeric or out-of-range text: "42" gives 42,
            // while "4x" or "9999999999" gives defaultValue.
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static Guid ToGuid(this string value, Guid defaultValue)
        {
            Guid result;
            return Guid.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
