/*
 * Formatting and slicing extensions for building and reading fixed-width text: padding helpers,
 * digit and currency filters, a yyyyMMdd date format, and 1-based inclusive get and set of a text
 * span. The string padding helpers return an empty string for null input rather than a padded one.
 */
using System.Text;
using System.Text.RegularExpressions;


namespace CalvaFen.Helpers
{
    public static class StringExtension
    {
        /// <summary>
        /// PadLeft never truncates, so a string longer than width comes back unchanged.
        /// </summary>
        public static string BlankFillLeft(this string str, int width)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return str.PadLeft(width, ' ');
        }

        /// <summary>
        /// Example: "42".ZeroFillLeft(5) gives "00042".
        /// </summary>
        public static string ZeroFillLeft(this string str, int width)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return str.PadLeft(width, '0');
        }

        public static string BlankFillRight(this string str, int width)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return str.PadRight(width, ' ');
        }

        /// <summary>
        /// Hyphens are removed everywhere, but whitespace only at the ends: "12 34-5 " becomes "12
        /// 345".
        /// </summary>
        public static string RemoveWhiteSpaceAndHyphen(this string str)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return str.Replace("-", string.Empty).Trim();
        }

        /// <summary>
        /// Writes the amount in hundredths with no decimal mark: 12.5 becomes 1250, and a width of
        /// 7 gives "0001250".
        /// </summary>
        public static string ZeroFillLeft(this decimal dec, int width)
        {
            return (dec * 100).ToString("0").PadLeft(width, '0');
        }

        public static string ZeroFillLeft(this int i, int width)
        {
            return i.ToString().PadLeft(width, '0');
        }

        /// <summary>
        /// Eight-digit year-month-day format used by ToBGCDate.
        /// </summary>
        public static readonly string BGC_LONG_DATEFORMAT = "yyyyMMdd";

        public static string ToBGCDate(this System.DateTime dt)
        {
            return dt.ToString(BGC_LONG_DATEFORMAT);
        }

        public static string NumbersOnly(this string s)
        {
            string returnvalue = string.Empty;

            if (s == null) return returnvalue;

            // \D* matches runs of non-digits, so everything but digits is removed: "556-123 45"
            // becomes "55612345".
            Regex regex = new Regex("([\\D]*)");
            returnvalue = regex.Replace(s, string.Empty);

            return returnvalue;
        }

        /// <summary>
        /// Returns a subtext of the string. First position is 1.
        /// Both positions are included. Ex GetTextPart(1,2) on "Hello" 
        /// returns "He".
        /// </summary>
        /// <param name="s">string</param>
        /// <param name="startPos">int</param>
        /// <param name="endPos">int</param>
        /// <returns>string</returns>
        public static string GetTextPart(this string s, int startPos, int endPos)
        {
            // Example: GetTextPart(2,4) on "Hello" shifts to zero-based 1 and 3, takes length 3
            // and returns "ell"; an endPos past the end throws instead of clipping.
            try
            {
                if (endPos < startPos)
                {
                    throw(new System.Exception(
                        string.Format(
                        "GetTextPart(): EndPos ({0}) must be greater or equal to StartPos ({1}). Incomming value \"{2}\".",
                        endPos,
                        startPos,
                        s)));
                }
                else if (s.Length < endPos)
                {
                    throw(new System.Exception(
                        string.Format(
                        "GetTextPart(): Incomming value \"{0}\" is too short and does not reach all the way to EndPos.",
                        s)));
                }
                else
                {
                    startPos--;
                    endPos--;
                    int length = (endPos - startPos) + 1;

                    return s.Substring(startPos, length);
                }
            }
            catch
            {
                // The catch only rethrows, so both validation exceptions and Substring errors
                // reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Sets a textpart
        /// </summary>
        public static void SetTextPart(this StringBuilder s, int startPos, int endPos, string value)
        {
            try
            {
                // decrease startPos and endPos by one
                startPos--;
                endPos--;

                // Uses the same 1-based inclusive span as GetTextPart; value must fill it exactly,
                // so the builder's length never changes.
                int length = (endPos - startPos) + 1;

                if (value.Length != length)
                {

                    // The positions in this message are the zero-based values after the decrement.
                    throw (new System.Exception(
                        string.Format("Value \"{0}\"'s length ({1}) mismatches the specified space ({2}) between start ({3}) and end ({4}).",
                        value,
                        value.Length,
                        length,
                        startPos,
                        endPos)));
                }
                else
                {
                    // Example: on "0123456" with positions 3 to 5 and "abc", indexes 2 to 4 are
                    // removed and "abc" is inserted there, giving "01abc56".
                    s.Remove(startPos, endPos - startPos + 1);
                    s.Insert(startPos, value);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps only digits, spaces, periods, commas and hyphens: "SEK 1 234,50" becomes " 1
        /// 234,50", leading space included.
        /// </summary>
        public static string CurrencySymbolsOnly(this string input)
        {
            return Regex.Replace(input, @"[^0-9 .,-]", "");
        }

    }

}
