/*
 * Validates a name or surname by giving ValidatorBase a list of two rules, NotNullOrEmptyRule
 * followed by NameSurnameRule.
 */
using System.Collections.Generic;
using SolbeLio.CoreModule.Validators.Rules;
using SolbeLio.CoreModule.Validators.Rules.StringRules;

namespace SolbeLio.CoreModule.Validators
{
    public class NameSurnameValidator : ValidatorBase<string>
    {
        public NameSurnameValidator() : base(GetRules())
        {
        }

        private static IEnumerable<IValidationRule<string>> GetRules()
        {
            return new List<IValidationRule<string>>
            {
                new NotNullOrEmptyRule(),
                new NameSurnameRule()
            };
        }
    }
}
