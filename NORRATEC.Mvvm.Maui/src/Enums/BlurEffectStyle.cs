/*
 * Named styles for a blur effect, numbered from zero.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum BlurEffectStyle
{
    ExtraLight = 0,
    Light,
    Dark,
    ExtraDark,
    Prominent,
    Regular
}
