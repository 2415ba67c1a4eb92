/*
 * Login-and-password user whose type is always TaskClerk and which also keeps the clerk login
 * type; TaskUser stores the login and password.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.DTO.Clerks;

namespace ApiService.Core.Authentication.Users
{
    public sealed class TaskClerk : TaskUser
    {
        public ClerkLoginType LoginType { get; }
        public override UserType Type { get; } = UserType.TaskClerk;

        public TaskClerk(string login, string password, ClerkLoginType clerkLoginType) : base(login, password)
        {
            LoginType = clerkLoginType;
        }
    }
}
