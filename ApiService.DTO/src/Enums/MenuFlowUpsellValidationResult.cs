/*
 * Upsell check outcome; UpsellValidated is 0, so a default value reads as validated.
 */
namespace ApiService.DTO.Enums
{
    public enum MenuFlowUpsellValidationResult
    {
        UpsellValidated,
        CannotActivateUpsell
    }
}
