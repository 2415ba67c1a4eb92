using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules
{
    /// <summary>
    /// Passes when the years since the given date reach the minimum, for example a birth date of
    /// someone at least 18. No date passes: whether one is required is another rule's job.
    /// </summary>
    public class MoreThanRule : NotifyPropertyChanged, IValidationRule<DateTime?>
    {
        private readonly int _minimumYears;
        private readonly string _invalidTextFormat;
        private bool _isValid;

        public MoreThanRule(int minimumYears, string invalidTextFormat)
        {
            _minimumYears = minimumYears;
            _invalidTextFormat = invalidTextFormat;
        }

        public string ValidText => string.Format(_invalidTextFormat, _minimumYears);

        public string InvalidText => string.Format(_invalidTextFormat, _minimumYears);

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(DateTime? value)
        {
            IsValid = !value.HasValue || value.Value.Date.AddYears(_minimumYears) <= DateTime.Today;
        }
    }
}
