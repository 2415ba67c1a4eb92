/*
 * Member home sections, numbered from zero; Welcome is the default value.
 */
namespace SolbeLio.HomeModule.Enums;

public enum HomePageMemberSection
{
    Welcome,
    PaymentFailed,
    LoyaltyPrograms,
    Wallet,
    LastOrder,
    CurrentlyPlacedOrder,
    Brands,
    SeatOrdering,
    Offers,
    ForYou,
    Promotions
}
