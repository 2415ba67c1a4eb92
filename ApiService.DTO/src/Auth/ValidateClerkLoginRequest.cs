/*
 * A clerk login string and the kind of identifier it holds, for validation.
 */
using ApiService.DTO.Clerks;

namespace ApiService.DTO.Auth
{
   public struct ValidateClerkLoginRequest
    {
        public string Login { get; set; }
        public ClerkLoginType LoginType { get; set; }
    }
}
