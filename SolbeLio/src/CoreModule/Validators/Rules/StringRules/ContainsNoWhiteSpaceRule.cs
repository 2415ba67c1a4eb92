using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when the value holds no whitespace; a null value holds none.
    /// </summary>
    public class ContainsNoWhiteSpaceRule : NotifyPropertyChanged, IStringValidationRule
    {
        private bool _isValid;

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.ContainsNoWhiteSpaceRuleValidText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.ContainsNoWhiteSpaceRuleInvalidText;

        /// <summary>
        /// Stays false until Validate runs.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            // An empty string also passes. char.IsWhiteSpace rejects tabs, line breaks and other
            // Unicode spaces as well as plain spaces.
            IsValid = value == null || !value.Any(char.IsWhiteSpace);
        }
    }
}
