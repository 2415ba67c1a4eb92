/*
 * Content view whose code only loads its XAML layout and adds no behavior of its own.
 */
using SolbeLio.OrderingModule.Enums;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class RewardMenuFlowCollarButton : ContentView
{
    public RewardMenuFlowCollarButton()
    {
        InitializeComponent();
    }
}
