/*
 * Backs a reusable reward tile whose XAML binds to a reward model and an add command that the host
 * page supplies. Both values sit in bindable properties, so the CLR wrappers only read and write
 * the property store through GetValue and SetValue.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using BusinessLogic.Core.Models.Rewards;

namespace SolbeLio.Maui.OrderingModule.Components.Rewards;

public partial class RewardItemTile : ContentView
{
     public NorratecRewardBase Reward
    {
        get => (NorratecRewardBase)GetValue(RewardProperty);
        set => SetValue(RewardProperty, value);
    }

    public ICommand AddCommand
    {
        get => (ICommand)GetValue(AddCommandProperty);
        set => SetValue(AddCommandProperty, value);
    }

    /// <summary>
    /// Registered with a null default and two-way binding, and named with nameof so the key matches
    /// the wrapper property.
    /// </summary>
    public static readonly BindableProperty RewardProperty = BindablePropertyExtensions.CreateBindableProperty<RewardItemTile, NorratecRewardBase>(nameof(Reward), null, BindingMode.TwoWay);
    public static readonly BindableProperty AddCommandProperty = BindablePropertyExtensions.CreateBindableProperty<RewardItemTile, ICommand>(nameof(AddCommand), null, BindingMode.TwoWay);
    public RewardItemTile()
    {
        InitializeComponent();
    }


}
