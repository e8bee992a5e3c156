/*
 * String-to-number extensions that accept either a period or a comma as the decimal mark by
 * retrying the parse with the separator swapped. Each method first tries the trimmed text under
 * the current culture, then with periods turned into commas, then with commas turned into periods,
 * and returns null when all three fail.
 */
using System;

namespace CalvaFen.Helpers
{
    public static class DoubleHelper
    {
        public static double? ToDouble(this string value)
        {
            // Any exception, including the NullReferenceException that Trim raises on a null
            // string, is caught and turned into a null result.
            try
            {
                double doubleValue;
                // Under a culture whose decimal separator is a comma, "3.5" fails here and
                // succeeds on the next attempt as "3,5".
                if (double.TryParse(value.Trim(), out doubleValue))
                {
                    return doubleValue;
                }
                else if (double.TryParse(value.Trim().Replace(".", ","), out doubleValue))
                {
                    return doubleValue;
                }
                else if (double.TryParse(value.Trim().Replace(",", "."), out doubleValue))
                {
                    return doubleValue;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public static decimal? ToDecimal(this string value)
        {
            try
            {
                decimal currentValue;
                if (decimal.TryParse(value.Trim(), out currentValue))
                {
                    return currentValue;
                }
                else if (decimal.TryParse(value.Trim().Replace(".", ","), out currentValue))
                {
                    return currentValue;
                }
                else if (decimal.TryParse(value.Trim().Replace(",", "."), out currentValue))
                {
                    return currentValue;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
