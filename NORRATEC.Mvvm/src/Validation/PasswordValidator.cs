/*
 * Password validator that starts from an empty string and builds its rules from a
 * MemberPasswordPolicyModel. ApplyRules turns each policy field that has a value into one rule and
 * passes the list to SetRules, which replaces the current rules and revalidates the current value.
 */
using System.Collections.Generic;
using ApiService.DTO.Auth;
using NORRATEC.Mvvm.Interfaces.Validation.Rules;
using NORRATEC.Mvvm.Validation.Rules;

namespace NORRATEC.Mvvm.Validation
{
    public class PasswordValidator : ValidatorBase<string>
    {
        #region Public Constructors

        public PasswordValidator() : base(string.Empty)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null policy field adds no rule, so a policy with every field null leaves no rules and
        /// the validator reports valid. The policy object itself must not be null. Example:
        /// MinLength 8 and NumeralCount 1 give a minimum-length rule and then a numbers rule, and
        /// FirstErrorMessage checks them in that order.
        /// </summary>
        public void ApplyRules(MemberPasswordPolicyModel passwordPolicy)
        {
            ICollection<IValidationRule<string>> rules = new List<IValidationRule<string>>();

            if (passwordPolicy.MinLength != null) rules.Add(new StringMinimalLengthRule((int)passwordPolicy.MinLength));
            if (passwordPolicy.MaxLength != null) rules.Add(new StringMaximalLengthRule((int)passwordPolicy.MaxLength));
            if (passwordPolicy.UpperCaseCount != null) rules.Add(new StringMinimumUppercaseRule((int)passwordPolicy.UpperCaseCount));
            if (passwordPolicy.LowerCaseCount != null) rules.Add(new StringMinimumLowercaseRule((int)passwordPolicy.LowerCaseCount));
            if (passwordPolicy.SpecialCharacterCount != null) rules.Add(new StringMinimumSpecialCharactersRule((int)passwordPolicy.SpecialCharacterCount));
            if (passwordPolicy.NumeralCount != null) rules.Add(new StringMinimumNumbersRule((int)passwordPolicy.NumeralCount));
            if (passwordPolicy.AllowSpaces != null) rules.Add(new StringMatchSpacesRule((bool)passwordPolicy.AllowSpaces));

            SetRules(rules);
        }

        #endregion
    }
}
