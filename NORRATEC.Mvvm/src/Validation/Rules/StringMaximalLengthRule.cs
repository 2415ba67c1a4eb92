/*
 * Rule that passes when a string's length is at most a fixed limit, with IsValid changes raised
 * through NotifyPropertyChanged.
 */
using Humanizer;
using NORRATEC.Mvvm.Interfaces.Validation.Rules;
using MITAREL.Agnostics.BaseObjects;

namespace NORRATEC.Mvvm.Validation.Rules
{
    public class StringMaximalLengthRule : NotifyPropertyChanged, IValidationRule<string>
    {
        #region Private Fields

        private readonly int _length;
        private bool _isValid;

        #endregion

        #region Public Properties

        public string ValidText { get; }
        public string InvalidText { get; }

        public bool IsValid
        {
            get => _isValid;
            private set => SetProperty(ref _isValid, value);
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Valid and invalid texts are the same generated message.
        /// </summary>
        public StringMaximalLengthRule(int length)
        {
            _length = length;

            ValidText = GetText(_length);
            InvalidText = ValidText;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// A length equal to the limit passes: with a limit of 8, "password" passes and a
        /// 9-character string fails. For null, the lifted comparison yields false, so null fails.
        /// </summary>
        public bool Validate(string value)
        {
            bool isValid = value?.Length <= _length;
            IsValid = isValid;
            return isValid;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// The word is singular only when the limit is exactly 1, giving "Under 1 character"; a
        /// limit of 8 gives "Under 8 characters".
        /// </summary>
        private static string GetText(int length)
        {
            string word = "characters";
            if (length == 1) word = word.Singularize();
            return $"Under {length} {word}";
        }

        #endregion
    }
}
