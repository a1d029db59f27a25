using System;
using System.Text;

namespace BradaVex
{
    /// <summary>
    /// The string overloads with a StringComparison that the form calls and net48 lacks.
    /// </summary>
    public static class StringExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) >= 0;
        }

        /// <summary>
        /// Replaces every match of oldValue, found with comparisonType, by newValue.
        /// </summary>
        public static string Replace(this string source, string oldValue, string newValue, StringComparison comparisonType)
        {
            var result = new StringBuilder();
            int start = 0;
            int found;
            while ((found = source.IndexOf(oldValue, start, comparisonType)) >= 0)
            {
                result.Append(source, start, found - start).Append(newValue);
                start = found + oldValue.Length;
            }
            return result.Append(source, start, source.Length - start).ToString();
        }
    }
}
