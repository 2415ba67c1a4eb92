using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class PastOrderCardComponent : ContentView
{
    /// <summary>
    /// Gets or sets current order.
    /// </summary>
    public PastOrderModel? PastOrder
    {
        // The cast is to a non-nullable type, but GetValue returns null when nothing is set, and
        // the cast passes that null through.
        get => (PastOrderModel)GetValue(PastOrderProperty);
        set => SetValue(PastOrderProperty, value);
    }

    /// <summary>
    /// Gets or sets a details command.
    /// </summary>
    public ICommand? DetailsCommand
    {
        get => (ICommand)GetValue(DetailsCommandProperty);
        set => SetValue(DetailsCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets a detail command parameter.
    /// </summary>
    public object? DetailsCommandParameter
    {
        get => GetValue(DetailsCommandParameterProperty);
        set => SetValue(DetailsCommandParameterProperty, value);
    }

    /// <summary>
    /// Gets or sets an order again command.
    /// </summary>
    public ICommand? OrderAgainCommand
    {
        get => (ICommand)GetValue(OrderAgainCommandProperty);
        set => SetValue(OrderAgainCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets an order again command parameter.
    /// </summary>
    public object? OrderAgainCommandParameter
    {
        get => GetValue(OrderAgainCommandParameterProperty);
        set => SetValue(OrderAgainCommandParameterProperty, value);
    }

    /// <summary>
    /// Gets or sets a member balance model.
    /// </summary>
    public SolbeLioMemberBalanceModel? MemberBalanceModel
    {
        get => (SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
        set => SetValue(MemberBalanceModelProperty, value);
    }

    /// <summary>
    /// Bindable properties are static fields declared below the constructor. Static initializers
    /// run before any instance is created, so they are ready before InitializeComponent applies
    /// bindings.
    /// </summary>
    public PastOrderCardComponent()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The items count label is set from code rather than bound in XAML, so it updates only when
    /// PastOrder itself is replaced. Changing ItemsCount on the same model does not refresh it.
    /// </summary>
    private void PastOrderPropertyChanged()
    {
        // A null order leaves ItemsCountLabel showing the text from the previous order, since the
        // label is set here and not cleared.
        if (PastOrder == null)
        {
            return;
        }

        // ItemsCount of exactly 1 uses the singular resource text; every other count, including 0,
        // is formatted into the plural resource text, e.g. 3 gives the plural text with 3 filled
        // in.
        ItemsCountLabel.Text = PastOrder.ItemsCount == 1
            ? TextResources.PastOrderCardComponentItemLabelText
            : string.Format(TextResources.PastOrderCardComponentItemsLabelText, PastOrder.ItemsCount);
    }

    /// <summary>
    /// Current order bindable property.
    /// </summary>
    public static readonly BindableProperty PastOrderProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, PastOrderModel?>(
            nameof(PastOrder),
            null,
            propertyChanged: _ => _.Item1.PastOrderPropertyChanged());

    /// <summary>
    /// Details command bindable property.
    /// </summary>
    public static readonly BindableProperty DetailsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, ICommand?>(
            nameof(DetailsCommand),
            null);

    /// <summary>
    /// Details command parameter bindable property.
    /// </summary>
    public static readonly BindableProperty DetailsCommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, object?>(
            nameof(DetailsCommandParameter),
            null);

    /// <summary>
    /// Order again command bindable property.
    /// </summary>
    public static readonly BindableProperty OrderAgainCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, ICommand?>(
            nameof(OrderAgainCommand),
            null);

    /// <summary>
    /// Order again command parameter bindable property.
    /// </summary>
    public static readonly BindableProperty OrderAgainCommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, object?>(
            nameof(OrderAgainCommandParameter),
            null);

    /// <summary>
    /// A member balance model bindable property.
    /// </summary>
    public static readonly BindableProperty MemberBalanceModelProperty =
        BindablePropertyExtensions.CreateBindableProperty<PastOrderCardComponent, SolbeLioMemberBalanceModel?>(
            view => view.MemberBalanceModel,
            null);
}
