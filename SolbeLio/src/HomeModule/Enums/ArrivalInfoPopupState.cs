/*
 * Values start at one, so a default of zero matches no member.
 */
namespace SolbeLio.HomeModule.Enums;

public enum ArrivalInfoPopupState
{
    ArrivalAreas = 1,
    ArrivalDetails = 2
}
