/*
 * Regex rule that passes when the pattern matches at least a given number of times rather than
 * just once.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringRegexMinimumMatchesRule : StringRegexMatchRule
    {
        #region Private Fields

        private readonly int _matches;

        #endregion

        #region Public Constructors

        public StringRegexMinimumMatchesRule(Regex regex, int matches, string validText, string invalidText) : base(regex, validText, invalidText)
        {
            _matches = matches;
        }

        #endregion

        #region Public Methods

        #region Method: Validate(...)
        /// <summary>
        /// Matches do not overlap. With [0-9] and a minimum of 2, "ab1c2" has two matches and
        /// passes. A minimum of 0 passes every value, including null, which is read as empty.
        /// </summary>
        public override bool Validate(string value)
        {
            return IsValid = _regex.Matches(value ?? string.Empty).Count >= _matches;
        }
        #endregion

        #endregion
    }
}
