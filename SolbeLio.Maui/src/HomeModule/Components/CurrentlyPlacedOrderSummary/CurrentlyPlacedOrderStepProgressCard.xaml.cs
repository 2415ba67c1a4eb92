/*
 * Holds a placed order and a details command for the progress card as bindable properties, both
 * one-way with null defaults. Nothing in this code-behind reacts to their changes, so the code
 * here only stores them.
 */
using Microsoft.Maui.Controls.Xaml;
using System.Linq.Expressions;
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CurrentlyPlacedOrderStepProgressCard : ContentView
{
    /// <summary>
    /// OneWay means values flow from the binding source into the card, and the card never pushes
    /// changes back.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressCard, CurrentlyPlacedOrder>(view => view.CurrentlyPlacedOrder, null, BindingMode.OneWay);
    public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressCard, ICommand>(view => view.DetailsCommand, null, BindingMode.OneWay);

    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    public ICommand DetailsCommand
    {
        get => (ICommand)GetValue(DetailsCommandProperty);
        set => SetValue(DetailsCommandProperty, value);
    }

    /// <summary>
    /// Only builds the XAML tree; until a value is bound or set, both properties return null.
    /// </summary>
    public CurrentlyPlacedOrderStepProgressCard()
    {
        InitializeComponent();
    }

}
