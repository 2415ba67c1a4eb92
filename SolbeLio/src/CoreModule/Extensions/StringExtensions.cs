/*
 * Normalises typed decimal text: commas become points, extra fractional digits are cut off, and
 * unparsable text becomes empty.
 */
using System;

namespace SolbeLio.CoreModule.Extensions
{
    public static class StringExtensions
    {
        public static string ToFormattedDecimalNumber(this string text, int decimalPlaces = 2)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;

            if (text.Contains(","))
            {
                text = text.Replace(",", ".");
            }

            // Truncates without rounding: '12,3456' becomes '12.3456', the point is at index 2, 7
            // - 1 - 2 = 4 digits exceed 2, so the first 5 characters '12.34' remain.
            if (text.Contains(".") && text.Length - 1 - text.IndexOf(".", StringComparison.OrdinalIgnoreCase) > decimalPlaces)
            {
                text = text.Substring(0, text.IndexOf(".", StringComparison.OrdinalIgnoreCase) + decimalPlaces + 1);
            }

            return decimal.TryParse(text, out _)
                ? text
                : string.Empty;
        }
    }
}
