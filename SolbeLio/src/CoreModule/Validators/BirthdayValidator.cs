using System;
using System.Collections.Generic;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Validators.Rules;
using SolbeLio.CoreModule.Validators.Rules.StringRules;

namespace SolbeLio.CoreModule.Validators
{
    /// <summary>
    /// Validates an optional birth date. The rule list is fixed when the object is built and cannot
    /// change later.
    /// </summary>
    public class BirthdayValidator : ValidatorBase<DateTime?>
    {
        /// <summary>
        /// Creates an instance of <see cref="BirthdayValidator"/>.
        /// </summary>
        /// <param name="isRequired">Boolean value determining if birthday is required.</param>
        /// <param name="minimumAge">Minimum age requirements.</param>
        public BirthdayValidator(bool isRequired, int? minimumAge) : base(GetRules(isRequired, minimumAge))
        {
            // Starts with no date chosen, so a required validator fails until the user picks one.
            Value = null;
        }

        /// <summary>
        /// Gets the validation rules based on input.
        /// </summary>
        /// <param name="isRequired">Boolean value determining if birthday is required.</param>
        /// <param name="minimumAge">Minimum age requirements.</param>
        /// <returns>Collection of validation rules.</returns>
        private static IEnumerable<IValidationRule<DateTime?>> GetRules(bool isRequired, int? minimumAge)
        {
            var rules = new List<IValidationRule<DateTime?>>();

            // When not required, a null date gets no presence rule; only the age rule, if any, is
            // added.
            if (isRequired)
            {
                rules.Add(new NotNullOrEmptyRule());
            }
            
            if (minimumAge.HasValue)
            {
                // Passes the age as given; how it is compared to the date is up to MoreThanRule,
                // including for null or zero values.
                rules.Add(new MoreThanRule(minimumAge.Value, TextResources.BirthdayPickerAgeRequirementNotMetText));
            }

            return rules;
        }
    }
}
