/*
 * Label variants for a Sign in with Apple button, numbered from zero.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum SignWithAppleButtonType
{
    SignIn = 0,
    Continue,
    SignUp
}
