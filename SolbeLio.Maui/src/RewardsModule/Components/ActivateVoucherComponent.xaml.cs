/*
 * Code-behind for a XAML content view; its constructor only loads the markup.
 */
namespace SolbeLio.Maui.RewardsModule.Components;

public partial class ActivateVoucherComponent : ContentView
{
    public ActivateVoucherComponent()
    {
        InitializeComponent();
    }
}
