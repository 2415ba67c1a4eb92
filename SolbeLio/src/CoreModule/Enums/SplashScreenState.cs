/*
 * Whether the splash screen or onboarding is shown; SplashScreen is the default 0.
 */
namespace SolbeLio.CoreModule.Enums;

public enum SplashScreenState
{
    SplashScreen = 0,
    Onboarding = 1
}
