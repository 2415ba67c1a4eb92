/*
 * Rule that needs a minimum count of ASCII digits, with each [0-9] match counting once.
 */
using Humanizer;
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMinimumNumbersRule : StringRegexMinimumMatchesRule
    {
        public StringMinimumNumbersRule(int matches) : base(NumberRegex, matches, GetText(matches), GetText(matches))
        {
        }

        #region Private Static Properties

        private static Regex NumberRegex { get; } = new Regex(@"[0-9]", RegexOptions.Compiled);

        #endregion

        #region Private Static Methods

        /// <summary>
        /// The word is plural only above one: 3 gives "At least three numbers", while 0 and 1 keep
        /// "number".
        /// </summary>
        private static string GetText(int matches)
        {
            string word = "number";
            if (matches > 1) word = word.Pluralize();
            return $"At least {matches.ToWords()} {word}";
        }
        #endregion
    }
}
