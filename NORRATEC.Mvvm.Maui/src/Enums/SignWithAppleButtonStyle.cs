/*
 * Colour styles for a Sign in with Apple button, with Black first.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum SignWithAppleButtonStyle
{
    Black = 0,
    White,
    WhiteOutline
}
