/*
 * Code-behind for a region search bar view that only loads its XAML layout and adds no logic of
 * its own.
 */
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class StoresRegionSearchBarComponent : ContentView
{
    public StoresRegionSearchBarComponent()
    {
        InitializeComponent();
    }
}
