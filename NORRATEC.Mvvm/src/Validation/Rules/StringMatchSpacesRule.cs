/*
 * Space rule built on the regex rule with a whitespace pattern but with the result inverted: a
 * value passes when spaces are allowed or when it contains no whitespace.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMatchSpacesRule : StringRegexMatchRule
    {
        private readonly bool _allowSpaces;

        /// <summary>
        /// ValidText and InvalidText get the same message.
        /// </summary>
        public StringMatchSpacesRule(bool allowSpaces) : base(SpaceRegex, GetText(allowSpaces), GetText(allowSpaces))
        {
            _allowSpaces = allowSpaces;
        }

        #region Private Static Properties

        private static Regex SpaceRegex { get; } = new Regex(@"\s", RegexOptions.Compiled);

        #endregion

        #region Private Static Methods

        #region Method: GetText(...)
        private static string GetText(bool allowSpaces)
        {
            return allowSpaces switch
            {
                true => "Spaces are allowed",
                false => "No spaces are allowed"
            };
        }
        #endregion

        #endregion

        #region Public Methods

        #region Method: Validate(...)
        /// <summary>
        /// With allowSpaces true, every value passes. Otherwise any \s match fails the value, so "a
        /// b" and "a\tb" fail, while null, read as empty, passes.
        /// </summary>
        public override bool Validate(string value)
        {
            bool isValid = _allowSpaces || _regex.Matches(value ?? string.Empty).Count == 0;
            IsValid = isValid;

            return isValid;
        }
        #endregion

        #endregion
    }
}
