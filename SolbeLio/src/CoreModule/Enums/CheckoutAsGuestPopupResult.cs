/*
 * Choices a checkout-as-guest popup returns: continue as guest, sign up or log in.
 */
namespace SolbeLio.CoreModule.Enums;

public enum CheckoutAsGuestPopupResult
{
    ContinueAsGuest,
    SignUp,
    LogIn
}
