#region Using directives

using System;

#endregion

namespace LorvoTro
{
    internal static class Extension
    {
        /// <summary>
        /// Replacements run in order on the running result, so text produced by one step can be
        /// matched by a later one. A null value throws, and with no old values the input comes back
        /// unchanged.
        /// </summary>
        internal static string Replace(string value, char newChar, params char[] oldChars)
        {
            foreach (char oldChar in oldChars)
                value = value.Replace(oldChar, newChar);
            return value;
        }

        /// <summary>
        /// Example: Replace("a", "ab", "a", "b") gives "ab" after the first step, then "aab". An
        /// empty old string throws ArgumentException.
        /// </summary>
        internal static string Replace(string value, string newString, params string[] oldStrings)
        {
            foreach (string oldString in oldStrings)
                value = value.Replace(oldString, newString);
            return value;
        }

        internal static string Replace(string value, string newString, params char[] oldChars)
        {
            foreach (char oldChar in oldChars)
                value = value.Replace(oldChar.ToString(), newString);
            return value;
        }

		// Summary:
		//     Determines whether text contains chars that match the conditions defined by
		//     the specified predicate.
		//
		// Parameters:
		//   text:
		//     Input string.
		//
		//   predicate:
		//     The System.Predicate`1 delegate that defines the conditions to search for.
		//
		// Returns:
		//     Count of chars that match the conditions defined by the specified predicate,
		//     otherwise zero.
        internal static int Count(string text, Predicate<char> predicate)
        {
            // The predicate is called once per char. A null text throws.
            int count = 0;
            foreach (char c in text)
            {
                if (predicate(c))
                    count++;
            }
            return count;
        }

		// Summary:
		//     Determines whether text contains any chars that match the conditions defined
		//     by the specified predicate.
		//
		// Parameters:
		//   text:
		//     Input string.
		//
		//   predicate:
		//     The System.Predicate`1 delegate that defines the conditions to search for.
		//
		// Returns:
		//     true if text contains one or more chars that match the conditions defined
		//     by the specified predicate; otherwise, false.
        internal static bool Any(string text, Predicate<char> predicate)
        {
            foreach (char c in text)
            {
                // Stops at the first match, so the predicate is not called on later chars.
                if (predicate(c))
                    return true;
            }
            return false;
        }

		// Summary:
		//     Determines whether all chars in text match the conditions defined by the specified
		//     predicate.
		//
		// Parameters:
		//   text:
		//     Input string.
		//
		//   predicate:
		//     The System.Predicate`1 delegate that defines the conditions to search for.
		//
		// Returns:
		//     true if every chars in text matches the conditions defined by the specified
		//     predicate; otherwise, false. If there are no chars in text, the return value
		//     is true.
        internal static bool All(string text, Predicate<char> predicate)
        {
            foreach (char c in text)
            {
                // Stops at the first failure, so later chars are not tested.
                if (!predicate(c))
                    return false;
            }
            return true;
        }
    }
}
