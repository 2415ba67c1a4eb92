/*
 * Lays out a collection view of order types as a vertical grid whose column count follows how many
 * order types are bound. Whenever OrderTypes changes, its change callback runs SetMode, which
 * replaces the items layout of MultipleOrderTypesView.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.OrderingModule.DesignModels;
using System.Collections.Generic;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig;

public partial class OrderTypeSelector
{
    /// <summary>
    /// The change callback calls SetMode on the selector whose value changed, so the grid is
    /// rebuilt on every new assignment.
    /// </summary>
    public static readonly BindableProperty OrderTypesProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeSelector, IEnumerable<OrderTypeDesignModel>?>(
        view => view.OrderTypes, null, propertyChanged: tuple => tuple.Item1.SetMode());

    public static readonly BindableProperty HasAppearedProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeSelector, bool>(
        view => view.HasAppeared, false);

    public OrderTypeSelector()
    {
        InitializeComponent();
    }

    public IEnumerable<OrderTypeDesignModel>? OrderTypes
    {
        get { return (IEnumerable<OrderTypeDesignModel>?)GetValue(OrderTypesProperty); }
        set { SetValue(OrderTypesProperty, value); }
    }

    public bool HasAppeared
    {
        get { return (bool)GetValue(HasAppearedProperty); }
        set { SetValue(HasAppearedProperty, value); }
    }
    private void SetMode()
    {
        // With no sequence bound, the previous items layout is left unchanged.
        if (OrderTypes is null)
        {
            return;
        }

        // One order type gets a single column, three share a row with tighter 8-unit horizontal
        // spacing, and any other count, zero included, uses two columns, so five items wrap as 2,
        // 2, 1.
        MultipleOrderTypesView.ItemsLayout = OrderTypes.Count() switch
        {
            1 => new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = 16,
                VerticalItemSpacing = 16,
                Span = 1,
            },
            3 => new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = 8,
                VerticalItemSpacing = 16,
                Span = 3,
            },
            _ => new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = 16,
                VerticalItemSpacing = 16,
                Span = 2,
            }
        };
    }
}
