/*
 * Checks the string validation rules one at a time, then PasswordValidator, which builds its rules
 * from a MemberPasswordPolicyModel. The validator is valid only when its current Value passes
 * every rule; it reports the first failing rule's text and resets to an empty value.
 */
using ApiService.DTO.Auth;
using NORRATEC.Mvvm.Validation;
using NORRATEC.Mvvm.Validation.Rules;

namespace Tests.NORRATEC.Mvvm;

public class ValidationRuleTests
{
    [Fact]
    public void Length_rules_allow_their_limit_and_fail_null()
    {
        var minimal = new StringMinimalLengthRule(3);
        Assert.True(minimal.Validate("abc"));
        Assert.False(minimal.Validate("ab"));
        // Null fails the rule instead of throwing, and IsValid reflects the last Validate call.
        Assert.False(minimal.Validate(null!));
        Assert.False(minimal.IsValid);

        var maximal = new StringMaximalLengthRule(3);
        Assert.True(maximal.Validate("abc"));
        Assert.False(maximal.Validate("abcd"));
        // InvalidText uses the limit, so a limit of 1 gives "Under 1 character".
        Assert.Equal("Under 1 character", new StringMaximalLengthRule(1).InvalidText);
    }

    [Fact]
    public void Counting_rules_need_the_minimum_of_their_kind()
    {
        Assert.True(new StringMinimumUppercaseRule(2).Validate("AbC"));
        Assert.False(new StringMinimumUppercaseRule(2).Validate("Abc"));
        // Both letters are accented capitals, so there are no lowercase letters to count.
        Assert.False(new StringMinimumLowercaseRule(1).Validate("ÀÉ"));
        Assert.True(new StringMinimumNumbersRule(2).Validate("a1b2"));
        Assert.True(new StringMinimumSpecialCharactersRule(1).Validate("pass-word"));
        // The hyphen counts as a special character, but the tilde does not.
        Assert.False(new StringMinimumSpecialCharactersRule(1).Validate("password~"));
        Assert.Equal("At least two capital letters", new StringMinimumUppercaseRule(2).ValidText);
    }

    [Fact]
    public void Spaces_rule_fails_any_whitespace_unless_spaces_are_allowed()
    {
        // A tab fails the rule as well as a space does.
        Assert.False(new StringMatchSpacesRule(false).Validate("a\tb"));
        Assert.True(new StringMatchSpacesRule(false).Validate("ab"));
        Assert.True(new StringMatchSpacesRule(true).Validate("a b"));
    }

    [Fact]
    public void Password_validator_is_valid_only_when_every_policy_rule_passes()
    {
        var validator = new PasswordValidator();
        validator.ApplyRules(new MemberPasswordPolicyModel { MinLength = 6, UpperCaseCount = 1, NumeralCount = 1 });

        // One rule for each of the three set policy fields: minimum length, capitals and numerals.
        Assert.Equal(3, validator.Rules.Count);
        // An empty value fails the length rule.
        Assert.False(validator.IsValid);

        validator.Value = "secret1";
        Assert.False(validator.IsValid);
        // "secret1" has 7 characters, at least the 6 required, and one numeral, but no capital, so
        // the capital-letter rule is the first to fail.
        Assert.Equal("At least one capital letter", validator.FirstErrorMessage);

        validator.Value = "Secret1";
        Assert.True(validator.IsValid);
        Assert.Null(validator.FirstErrorMessage);

        // Reset returns the value to empty, which is invalid again.
        validator.Reset();
        Assert.Equal(string.Empty, validator.Value);
        Assert.False(validator.IsValid);
    }
}
