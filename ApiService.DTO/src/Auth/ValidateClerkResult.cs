/*
 * Reports whether a clerk email is unique; false by default.
 */
namespace ApiService.DTO.Auth
{
    public struct ValidateClerkResult
    {
        public bool IsEmailUnique { get; set; }
    }
}
