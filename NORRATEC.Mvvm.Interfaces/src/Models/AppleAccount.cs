/*
 * Holds the fields of an Apple sign-in result, as returned by SignWithAppleAsync.
 */
namespace NORRATEC.Mvvm.Interfaces.Models
{
    /// <summary>
    /// Apple account
    /// </summary>
    public struct AppleAccount
    {
        public string Email { get; }

        public string Name { get; }

        public string FamilyName { get; }

        public string Token { get; }

        public string RealUserStatus { get; }

        public string UserId { get; }

        /// <summary>
        /// Copies each argument into its get-only property, so the values can't change after
        /// construction. default(AppleAccount) leaves all six properties null.
        /// </summary>
        public AppleAccount(string email, string name, string familyName, string token, string realUserStatus, string userId)
        {
            Email = email;
            Name = name;
            FamilyName = familyName;
            Token = token;
            RealUserStatus = realUserStatus;
            UserId = userId;
        }
    }
}
