/*
 * Two tabs; LogIn is zero and so the default.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum LogInSignUpTab
{
    LogIn,
    SignUp
}
