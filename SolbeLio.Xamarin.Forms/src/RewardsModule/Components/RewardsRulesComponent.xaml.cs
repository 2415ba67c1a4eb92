/*
 * Content view whose visual tree comes entirely from its paired XAML.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components;

public partial class RewardsRulesComponent : ContentView
{
    public RewardsRulesComponent()
    {
        // Loads the XAML-declared elements; without it the view stays empty.
        InitializeComponent();
    }
}
