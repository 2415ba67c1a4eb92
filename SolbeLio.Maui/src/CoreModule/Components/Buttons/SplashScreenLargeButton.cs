using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// The large button of the onboarding (splash) screen.
/// </summary>
public class SplashScreenLargeButton : StyledPillButton
{
    public SplashScreenLargeButton() : base(Styles.SplashScreenLargeButton)
    {
    }
}
