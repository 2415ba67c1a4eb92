/*
 * Partial code-behind for a tile view that exposes the last order, a command for showing orders
 * and a member balance as bindable properties. Each CLR property is a typed cast over
 * GetValue/SetValue on its static BindableProperty, so values set through bindings or code share
 * one backing store.
 */
using System.Windows.Input;

using SolbeLio.CoreModule.Models;

using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class RecentActivityTile
{
    public PastOrderModel LastOrder
    {
        get => (PastOrderModel)GetValue(LastOrderProperty);
        set => SetValue(LastOrderProperty, value);
    }
    
    public ICommand ShowOrdersCommand
    {
        get => (ICommand)GetValue(ShowOrdersCommandProperty);
        set => SetValue(ShowOrdersCommandProperty, value);
    }
    
    public SolbeLioMemberBalanceModel MemberBalanceModel
    {
        get => (SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
        set => SetValue(MemberBalanceModelProperty, value);
    }
    
    public RecentActivityTile()
    {
        InitializeComponent();
    }
    
    public static readonly BindableProperty LastOrderProperty = BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, PastOrderModel>(nameof(LastOrder));
    public static readonly BindableProperty ShowOrdersCommandProperty = BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, ICommand>(nameof(ShowOrdersCommand));
    /// <summary>
    /// Unlike the two fields above, which pass the name string, this one identifies the property
    /// with a lambda selector. Static initializers run before any instance is constructed, so
    /// declaring these fields after the constructor is fine.
    /// </summary>
    public static readonly BindableProperty MemberBalanceModelProperty = BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, SolbeLioMemberBalanceModel>(view => view.MemberBalanceModel);
}
