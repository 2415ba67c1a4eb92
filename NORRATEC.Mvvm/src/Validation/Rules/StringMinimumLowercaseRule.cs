/*
 * Rule that needs a minimum count of ASCII lowercase letters, which the base class counts as [a-z]
 * regex matches, so accented letters are not counted.
 */
using Humanizer;
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMinimumLowercaseRule : StringRegexMinimumMatchesRule
    {
        public StringMinimumLowercaseRule(int matches) : base(LowercaseRegex, matches, GetText(matches), GetText(matches))
        {
        }

        #region Private Static Properties

        private static Regex LowercaseRegex { get; } = new Regex(@"[a-z]", RegexOptions.Compiled);

        #endregion

        #region Private Static Methods

        /// <summary>
        /// ToWords spells out the count: 2 gives "At least two lowercase letters" and 1 gives "At
        /// least one lowercase letter".
        /// </summary>
        private static string GetText(int matches)
        {
            string word = "letter";
            if (matches > 1) word = word.Pluralize();
            return $"At least {matches.ToWords()} lowercase {word}";
        }

        #endregion
    }
}
