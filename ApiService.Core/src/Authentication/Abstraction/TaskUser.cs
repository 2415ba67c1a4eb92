/*
 * Base for users who sign in with a login and password; it stores both, and each subclass supplies
 * the user type.
 */
namespace ApiService.Core.Authentication.Abstraction
{
    public abstract class TaskUser : IUser
    {
        public abstract Enums.UserType Type{ get; }

        public string Login { get; }
        public string Password { get; }

        protected TaskUser(string login, string password)
        {
            Login = login;
            Password = password;
        }
    }
}
