/*
 * Code-behind for a MAUI content view that only builds its XAML-declared layout when constructed.
 */
using BusinessLogic.Core.Models.Rewards;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.ProfileModule.Components;
using SolbeLio.Maui.RewardsModule.Components;
using SolbeLio.Maui.RewardsModule.Converters;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Pages.RewardsPageComponents;

public partial class RewardsPageMemberView : ContentView
{
    public RewardsPageMemberView()
    {
        // Generated from the paired XAML; without this call the view shows no content.
        InitializeComponent();
    }
}
