/*
 * Password rule that tests a string against RegexMasks.AtLeastOneLowercaseCharacterRegex, reports
 * the outcome through the notifying IsValid property, and offers resource texts for the passed and
 * failed states.
 */
using SolbeLio.CoreModule.Toolbox;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    public class AtLeastOneLowercaseCharacterRule : NotifyPropertyChanged, IStringValidationRule
    {
        private bool _isValid;

        public string ValidText => SolbeLio.CoreModule.Resources.TextResources.AtLeastOneLowercaseCharacterRuleValidText;

        public string InvalidText => SolbeLio.CoreModule.Resources.TextResources.AtLeastOneLowercaseCharacterRuleInvalidText;

        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value); }
        }

        public void Validate(string value)
        {
            // A null value leaves IsValid at its previous result, which is false until a non-null
            // value has been checked.
            if (value != null)
            {
                IsValid = RegexMasks.AtLeastOneLowercaseCharacterRegex.IsMatch(value);
            }
        }
    }
}
