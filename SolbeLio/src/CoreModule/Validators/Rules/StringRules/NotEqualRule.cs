using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when the value differs from the one given, for example a new password from the
    /// current one.
    /// </summary>
    public class NotEqualRule : NotifyPropertyChanged, IStringValidationRule
    {
        private readonly string _notEqualTo;
        private bool _isValid;

        public NotEqualRule(string notEqualTo)
        {
            _notEqualTo = notEqualTo;
        }

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.NotEqualRuleValidText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.NotEqualRuleInvalidText;

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            IsValid = !string.Equals(value, _notEqualTo, StringComparison.Ordinal);
        }
    }
}
