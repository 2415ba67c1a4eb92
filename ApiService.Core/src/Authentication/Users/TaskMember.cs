/*
 * Login-and-password user that also records a member login type and a country id.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.DTO.Enums;

namespace ApiService.Core.Authentication.Users
{
    public class TaskMember : TaskUser
    {
        public override UserType Type { get; }
        public MemberLoginType LoginType { get; }
        public int CountryId { get; }

        /// <summary>
        /// The login and password go to TaskUser, while loginType and countryId are stored exactly
        /// as given.
        /// </summary>
        public TaskMember(string login, string password, MemberLoginType loginType, int countryId) : base(login, password)
        {
            LoginType = loginType;
            CountryId = countryId;
        }
    }
}
