using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when a value is given: a text that is not null or empty, or a date that is not null.
    /// </summary>
    public class NotNullOrEmptyRule : NotifyPropertyChanged, IStringValidationRule, IValidationRule<DateTime?>
    {
        private bool _isValid;

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.MandatoryFieldErrorText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.MandatoryFieldErrorText;

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            IsValid = !string.IsNullOrEmpty(value);
        }

        public void Validate(DateTime? value)
        {
            IsValid = value.HasValue;
        }
    }
}
