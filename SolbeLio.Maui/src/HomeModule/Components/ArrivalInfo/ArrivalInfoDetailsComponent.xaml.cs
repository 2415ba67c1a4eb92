/*
 * Code-behind for a MAUI content view whose constructor just builds the layout declared in its
 * XAML.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.HomeModule.Selectors;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.ViewModels;
using CommunityToolkit.Maui.Converters;

namespace SolbeLio.Maui.HomeModule.Components.ArrivalInfo;
public partial class ArrivalInfoDetailsComponent : ContentView
{
    public ArrivalInfoDetailsComponent()
    {
        // Generated from the XAML; skipping this call leaves the view without its declared
        // controls.
        InitializeComponent();
    }
}
