/*
 * Code-behind for a compiled XAML view that only loads its markup, with no properties or logic.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RewardsRulesComponent : ContentView
{
    public RewardsRulesComponent()
    {
        InitializeComponent();
    }
}
