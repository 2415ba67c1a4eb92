/*
 * Password rules for members; every rule is nullable, so an unset rule stays distinct from a count
 * of 0 or from false.
 */
namespace ApiService.DTO.Auth
{
    public class MemberPasswordPolicyModel 
    {
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        public int? UpperCaseCount { get; set; }
        public int? LowerCaseCount { get; set; }
        public int? SpecialCharacterCount { get; set; }
        public int? NumeralCount { get; set; }
        public bool? AllowSpaces { get; set; }
    }
}
