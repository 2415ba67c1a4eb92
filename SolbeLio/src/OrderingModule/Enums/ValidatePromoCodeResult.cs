/*
 * Error is one and later members follow from two, so zero matches no member.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum ValidatePromoCodeResult
{
    Error = 1,
    Expired,
    Redeemed,
    Invalid,
    Success,
}
