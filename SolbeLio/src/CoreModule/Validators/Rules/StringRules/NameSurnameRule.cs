using System.Text.RegularExpressions;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// Passes when a name holds letters, spaces and hyphens only: no digits and no other special
    /// characters. A null value is left to <see cref="NotNullOrEmptyRule"/>.
    /// </summary>
    public class NameSurnameRule : NotifyPropertyChanged, IStringValidationRule
    {
        private static Regex NameRegex { get; } = new Regex(@"^[\p{L}\p{M}\s-]*$", RegexOptions.Compiled);

        private bool _isValid;

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.MemberNameRuleInvalidText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.MemberNameRuleInvalidText;

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            IsValid = value == null || NameRegex.IsMatch(value);
        }
    }
}
