using Microsoft.Maui.Controls.Xaml;
using System.Linq.Expressions;
using SolbeLio.CommonModule.Enums;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CurrentlyPlacedOrderStepProgressBarComponent : ContentView
{
    /// <summary>
    /// Changing the order status recomputes every bar. Before any change, the default of Received
    /// makes the first bar current and leaves the rest grey.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderStatusProperty
        = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressBarComponent, OrderStatus>(
            propertyExpression: view => view.CurrentlyPlacedOrderStatus,
            defaultValue: OrderStatus.Received,
            propertyChanged: tuple =>
            {
                tuple.View.UpdateBars();
                return;
            });

    /// <summary>
    /// Maps each order stage to its bar. UpdateBars compares keys with &lt; and ==, so it relies on
    /// the enum values running in stage order from Received to Ready. A status outside these
    /// five keys leaves no bar current.
    /// </summary>
    private readonly Dictionary<OrderStatus, CurrentlyPlacedOrderStepProgressBarStepComponent> _orderStatusToBarMapping;

    public OrderStatus CurrentlyPlacedOrderStatus
    {
        set => SetValue(CurrentlyPlacedOrderStatusProperty, value);
        get => (OrderStatus)GetValue(CurrentlyPlacedOrderStatusProperty);
    }



    public CurrentlyPlacedOrderStepProgressBarComponent()
    {
        InitializeComponent();
        // Built after InitializeComponent because the named bars are only assigned there.
        _orderStatusToBarMapping = new Dictionary<OrderStatus, CurrentlyPlacedOrderStepProgressBarStepComponent>()
        {
            { OrderStatus.Received, FirstProgressBar },
            { OrderStatus.SentToKitchen, SecondProgressBar },
            { OrderStatus.InProgress, ThirdProgressBar },
            { OrderStatus.WrappingUp, FourthProgressBar },
            { OrderStatus.Ready, FifthProgressBar },
        };

        // Applies the default status once, because a default value never fires the
        // property-changed callback.
        UpdateBars();
    }

    private void UpdateBars()
    {
        foreach (var (currentStatus, progressBar) in _orderStatusToBarMapping)
        {
            var resetProgressBar = progressBar;

            // Clearing both flags first means a bar never keeps a stale state when the status
            // moves backwards. Each setter redraws the bar, so a bar may briefly draw as grey.
            resetProgressBar.IsPastStep = false;
            resetProgressBar.IsCurrentStep = false;

            // For example, with InProgress, Received and SentToKitchen count as past, InProgress is
            // current, and WrappingUp and Ready stay grey.
            var isPastStep = currentStatus < CurrentlyPlacedOrderStatus;
            var isCurrentStep = currentStatus == CurrentlyPlacedOrderStatus;
            if (isPastStep)
            {
                resetProgressBar.IsPastStep = true;
            }

            if (isCurrentStep)
            {
                resetProgressBar.IsCurrentStep = true;
            }
        }
    }
}
