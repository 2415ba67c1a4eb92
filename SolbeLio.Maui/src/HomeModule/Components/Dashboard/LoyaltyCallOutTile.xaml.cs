/*
 * Exposes a command and a command parameter as bindable properties on a call-out tile, so the
 * enclosing section can give every tile the same command with that tile's own model as the
 * parameter. Neither property has a change handler. The section sets both values once, when it
 * creates the tile.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.HomeModule.DesignModels;

namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class LoyaltyCallOutTile
{
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyCallOutTile, ICommand?>(view => view.Command);

    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyCallOutTile, object?>(view => view.CommandParameter);

    /// <summary>
    /// Typed as object, so any value is accepted. The section passes the tile's own design model,
    /// which is the same object it sets as the tile's BindingContext.
    /// </summary>
    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public LoyaltyCallOutTile()
    {
        InitializeComponent();
    }
}
