/*
 * Clerk credentials plus the kind of login identifier that the Login string holds.
 */
using ApiService.DTO.Clerks;

namespace ApiService.DTO.Auth
{
    public class LoginClerkRequest
    {
        public string Login {get; set;}
        public string Password {get; set;}
        public ClerkLoginType LoginType {get; set;}
    }
}
