/*
 * Rule that needs a minimum count of ASCII capital letters A to Z, with each letter counted as one
 * regex match.
 */
using Humanizer;
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMinimumUppercaseRule : StringRegexMinimumMatchesRule
    {
        public StringMinimumUppercaseRule(int matches) : base(UpperCaseRegex, matches, GetText(matches), GetText(matches))
        {
        }

        #region Private Static Properties

        private static Regex UpperCaseRegex { get; } = new Regex(@"[A-Z]", RegexOptions.Compiled);

        #endregion

        #region Private Static Methods

        /// <summary>
        /// 1 gives "At least one capital letter" and 2 gives "At least two capital letters".
        /// </summary>
        private static string GetText(int matches)
        {
            string word = "letter";
            if (matches > 1) word = word.Pluralize();
            return $"At least {matches.ToWords()} capital {word}";
        }

        #endregion
    }
}
