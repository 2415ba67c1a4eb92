/*
 * Kinds of clerk login identifier; Email is 0 and the default.
 */
namespace ApiService.DTO.Clerks
{
    public enum ClerkLoginType
    {
        Email,
        ClerkID,
        ClerkAlphaName,
        ClerkLogon
    }
}
