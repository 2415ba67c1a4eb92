/*
 * Base regex rule that holds a pattern and two display texts and passes when the pattern occurs
 * anywhere in the value. Subclasses reuse _regex and the protected IsValid setter to apply their
 * own test, such as counting matches or inverting the result.
 */
using NORRATEC.Mvvm.Interfaces.Validation.Rules;
using System.Text.RegularExpressions;
using MITAREL.Agnostics.BaseObjects;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringRegexMatchRule : NotifyPropertyChanged, IValidationRule<string>
    {
        #region Protected Fields

        /// <summary>
        /// Protected so derived rules can count or invert matches instead of relying on IsMatch.
        /// </summary>
        protected readonly Regex _regex;

        #endregion

        #region Private Fields

        private bool _isValid;

        #endregion

        #region Public Properties

        public string ValidText { get; }
        public string InvalidText { get; }

        public bool IsValid
        {
            get => _isValid;
            protected set => SetProperty(ref _isValid, value);
        }

        #endregion

        #region Public Constructors

        public StringRegexMatchRule(Regex regex, string validText, string invalidText)
        {
            _regex = regex;
            ValidText = validText;
            InvalidText = invalidText;
        }

        #endregion

        #region Public Methods

        #region Method: Validate(...)
        /// <summary>
        /// Null is read as an empty string, so a null value passes only when the pattern can match
        /// empty input.
        /// </summary>
        public virtual bool Validate(string value)
        {
            IsValid = _regex.IsMatch(value ?? string.Empty);
            return IsValid;
        }
        #endregion

        #endregion
    }
}
