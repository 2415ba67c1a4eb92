using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when the value contains at least one digit.
    /// </summary>
    public class ContainsDigitRule : NotifyPropertyChanged, IStringValidationRule
    {
        private bool _isValid;

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.ContainsDigitRuleValidText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.ContainsDigitRuleInvalidText;

        /// <summary>
        /// Stays false until Validate is first called.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            // Null fails. char.IsDigit accepts any Unicode decimal digit, not only ASCII 0-9.
            IsValid = value != null && value.Any(char.IsDigit);
        }
    }
}
