/*
 * Validates a password by giving ValidatorBase a new list of seven string rules:
 * NotNullOrEmptyRule, MinimalLengthRule with 8, the digit, uppercase, lowercase and
 * special-character rules, and ContainsNoWhiteSpaceRule.
 */
using System.Collections.Generic;
using SolbeLio.CoreModule.Validators.Rules.StringRules;

namespace SolbeLio.CoreModule.Validators
{
    public class PasswordValidator : ValidatorBase<string>
    {
        public PasswordValidator() : base(GetRules())
        {
        }

        private static IEnumerable<IStringValidationRule> GetRules()
        {
            return new List<IStringValidationRule>
            {
                new NotNullOrEmptyRule(),
                new MinimalLengthRule(8),
                new ContainsDigitRule(),
                new AtLeastOneUppercaseCharacterRule(),
                new AtLeastOneLowercaseCharacterRule(),
                new AtLeastOneSpecialCharacterRule(),
                new ContainsNoWhiteSpaceRule()
            };
        }
    }
}
