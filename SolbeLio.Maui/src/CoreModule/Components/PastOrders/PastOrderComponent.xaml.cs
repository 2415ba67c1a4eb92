/*
 * Declares bindable properties on the partial PastOrderComponent class so that markup can bind a
 * past order, its member balance, two commands, a visibility flag and extra bottom padding. Each
 * public property is a thin wrapper that reads and writes its value through GetValue and SetValue
 * on the matching static field, so bindings and code share one store. The constructor only calls
 * InitializeComponent, which must run before the elements defined in markup exist.
 */
using Syncfusion.Maui.Expander;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.CoreModule.Components.PastOrders;

public partial class PastOrderComponent
{
    #region Bindable Properties

    /// <summary>
    /// The default of null means an unbound instance holds no order, so markup bound to PastOrder
    /// must handle a missing value.
    /// </summary>
    public static readonly BindableProperty PastOrderProperty = CreateBindableProperty<PastOrderComponent,
        PastOrderModel>(
        view => view.PastOrder,
        null
    );

    /// <summary>
    /// Unlike the other fields, this one passes no default, so its starting value comes from the
    /// helper.
    /// </summary>
    public static readonly BindableProperty IsLocationDescriptionVisibleProperty = CreateBindableProperty<
        PastOrderComponent, bool>(
        view => view.IsLocationDescriptionVisible
    );

    public static readonly BindableProperty EmailReceiptCommandProperty = CreateBindableProperty<PastOrderComponent,
        ICommand>(
        view => view.EmailReceiptCommand,
        null
    );

    public static readonly BindableProperty OrderAgainCommandProperty = CreateBindableProperty<PastOrderComponent,
        ICommand>(
        view => view.OrderAgainCommand,
        null
    );

    /// <summary>
    /// Defaults to 0, so no extra padding is added unless a value is bound.
    /// </summary>
    public static readonly BindableProperty AdditionalBottomPaddingProperty = CreateBindableProperty<PastOrderComponent,
            double>(
        view => view.AdditionalBottomPadding,
        0
    );

    public static readonly BindableProperty BalanceModelProperty = CreateBindableProperty<PastOrderComponent,
        SolbeLioMemberBalanceModel>(
        view => view.BalanceModel,
        null
    );

    #endregion

    #region Public Properties

    public PastOrderModel PastOrder
    {
        // The cast holds only because the property is registered with PastOrderModel as its type.
        get => (PastOrderModel)GetValue(PastOrderProperty);
        set => SetValue(PastOrderProperty, value);
    }

    public bool IsLocationDescriptionVisible
    {
        get => (bool)GetValue(IsLocationDescriptionVisibleProperty);
        set => SetValue(IsLocationDescriptionVisibleProperty, value);
    }

    public ICommand EmailReceiptCommand
    {
        get => (ICommand)GetValue(EmailReceiptCommandProperty);
        set => SetValue(EmailReceiptCommandProperty, value);
    }

    public ICommand OrderAgainCommand
    {
        get => (ICommand)GetValue(OrderAgainCommandProperty);
        set => SetValue(OrderAgainCommandProperty, value);
    }

    public double AdditionalBottomPadding
    {
        get => (double)GetValue(AdditionalBottomPaddingProperty);
        set => SetValue(AdditionalBottomPaddingProperty, value);
    }

    public SolbeLioMemberBalanceModel BalanceModel
    {
        get => (SolbeLioMemberBalanceModel)GetValue(BalanceModelProperty);
        set => SetValue(BalanceModelProperty, value);
    }

    #endregion

	public PastOrderComponent()
	{
		InitializeComponent();
	}
}
