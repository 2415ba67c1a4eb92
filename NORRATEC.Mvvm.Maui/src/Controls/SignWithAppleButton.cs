/*
 * Button carrying Sign in with Apple type and style as plain, non-bindable properties.
 */
using NORRATEC.Mvvm.Maui.Enums;

namespace NORRATEC.Mvvm.Maui.Controls;

public sealed class SignWithAppleButton : Button
{
    public SignWithAppleButtonType ButtonType { get; set; }

    public SignWithAppleButtonStyle ButtonStyle { get; set; }
}
