/*
 * Two enums naming client app contexts and user contexts for API authentication.
 */
namespace ApiService.DTO.Enums
{
    public enum ApiClientAppAuthContextType 
    {
        AllApps,
        RenleTo,
        LoyaltyApp,
        MellaniaApp,
        Integration
    }

    public enum ApiUserAuthContextType 
    {
        App,
        Clerk,
        Member
    }
}
