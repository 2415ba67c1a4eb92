using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// The full-width pill button in the secondary colours.
/// </summary>
public class SecondaryLargePillButton : StyledPillButton
{
    public SecondaryLargePillButton() : base(Styles.SecondaryPillButton)
    {
    }
}
