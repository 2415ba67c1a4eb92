/*
 * Guest home sections, numbered from zero; Welcome is the default value.
 */
namespace SolbeLio.HomeModule.Enums;

public enum HomePageGuestSection
{
    Welcome,
    PaymentFailed,
    ValidationPending,
    CallOut,
    Brands,
    SeatOrdering,
    Promotions
}
