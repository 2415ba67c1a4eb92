/*
 * Two header styles; Close is zero and so the default.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum SignInSignUpHeaderStyle
{
    Close,
    GoBack
}
