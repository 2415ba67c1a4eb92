/*
 * Sign-in request holding a token and a user id, plus email and names when the first constructor
 * supplies them.
 */
namespace ApiService.DTO.Auth
{

    public struct SignWithAppleRequest
    {
        public string Email { get; }
        public string Name { get; }
        public string FamilyName { get; }
        public string Token { get; }
        public string UserId { get; }

        public SignWithAppleRequest(string email, string name, string familyName, string token, string userId)
        {
            Email = email;
            Name = name;
            FamilyName = familyName;
            Token = token;
            UserId = userId;
        }

        /// <summary>
        /// Token-only overload: email and both names stay null, as they also do in a default
        /// instance.
        /// </summary>
        public SignWithAppleRequest(string token, string userId)
        {
            Email = null;
            Name = null;
            FamilyName = null;
            Token = token;
            UserId = userId;
        }
    }
}
