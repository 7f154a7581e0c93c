/*
 * Strips a given prefix from a string and returns the rest.
 */
using System;

namespace Tibco.SharePointBW.Common
{
    public class UtilstringHelper
    {
        public static string TrimPrefixWithSpecifiedStr(string originalstring, string specifiedStr)
        {
            string returnStr = null;
            if (originalstring == null || specifiedStr == null)
            {
                return null;
            }
            // StartsWith(string) uses the current culture. For example, ("abc/def", "abc/") gives
            // "def". Null is returned when either argument is null or the prefix is absent, and an
            // empty prefix gives the whole string back.
            if (originalstring.StartsWith(specifiedStr))
            {
                returnStr = originalstring.Substring(specifiedStr.Length);
            }
            return returnStr;
        }
    }
}
