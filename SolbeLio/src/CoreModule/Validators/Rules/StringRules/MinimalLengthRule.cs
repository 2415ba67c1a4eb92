using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when the value has at least the given number of characters.
    /// </summary>
    public class MinimalLengthRule : NotifyPropertyChanged, IStringValidationRule
    {
        private readonly int _minimalLength;
        private bool _isValid;

        public MinimalLengthRule(int minimalLength)
        {
            _minimalLength = minimalLength;
        }

        /// <summary>
        /// The minimum is passed as format argument {0} to the resource text.
        /// </summary>
        public string ValidText => string.Format(SolbeLio.CoreModule.Resources.TextResources.MinimalLengthRuleValidText, _minimalLength);

        public string InvalidText => string.Format(SolbeLio.CoreModule.Resources.TextResources.MinimalLengthRuleInvalidText, _minimalLength);

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            // Null fails even when the minimum is zero or negative. Length counts UTF-16 code
            // units, so some emoji count as two.
            IsValid = value != null && value.Length >= _minimalLength;
        }
    }
}
