/*
 * Three splash screen presentation styles; Images is the default 0.
 */
namespace SolbeLio.CoreModule.Enums;

public enum SplashScreenStyle
{
    Images = 0,
    Animations = 1,
    Parallax = 2
}
