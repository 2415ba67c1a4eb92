using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// The round-ended button that floats over a page (the home page's order-now button).
/// </summary>
public class FloatingPillButton : StyledPillButton
{
    public FloatingPillButton() : base(Styles.FloatingPillButton)
    {
    }
}
