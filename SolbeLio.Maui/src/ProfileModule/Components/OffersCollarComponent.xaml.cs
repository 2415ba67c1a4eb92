/*
 * Exposes an offer count and an open-offers command as bindable properties, so a parent page or
 * view model can set them through XAML bindings. The wrapper properties read and write only the
 * bindable store.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class OffersCollarComponent : ContentView
{
    /// <summary>
    /// Registered under the name of OfferCount, so bindings that use that property name resolve to
    /// this store.
    /// </summary>
    public static readonly BindableProperty OfferCountProperty =
        BindablePropertyExtensions.CreateBindableProperty<OffersCollarComponent, int>(nameof(OfferCount));

    public static readonly BindableProperty OpenOffersCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<OffersCollarComponent, ICommand>(nameof(OpenOffersCommand));

    public OffersCollarComponent()
    {
        // Builds the elements declared in this partial class's XAML, so it must run before any
        // code uses them.
        InitializeComponent();
    }

    public int OfferCount
    {
        get => (int)GetValue(OfferCountProperty);
        set => SetValue(OfferCountProperty, value);
    }

    /// <summary>
    /// Bound values and direct assignments share one stored value.
    /// </summary>
    public ICommand OpenOffersCommand
    {
        get => (ICommand)GetValue(OpenOffersCommandProperty);
        set => SetValue(OpenOffersCommandProperty, value);
    }
}
