/*
 * Builds the read-only order details view for an OnlineOrderModel: schedule times and pickers,
 * surcharge rows, one expander per order line (plus an optional donation expander) wrapped in a
 * collapsible parent expander, and the sales tax display. Initialize runs the four loaders in
 * sequence against whatever OrderModel holds at that moment, and RefreshOrder refetches the model
 * through the order service on the dispatcher before running them again. The schedule, surcharge
 * and order line loaders do nothing when OrderModel is null. Each one clears the UI collection it
 * fills before adding to it, so repeated refreshes do not stack duplicates. Styling comes from app
 * settings and is applied only when the settings yield a valid OrderDetailsComponentStyle.
 */
using System.Collections.Concurrent;
using ApiService.Common.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces.Order;
using BusinessLogic.Core;
using BusinessLogic.Interfaces.Order;
using BusinessLogic.Services.Order;
using CoreModule.Components.EasyComponents;
using NORRATEC.Common.Helpers;
using NORRATEC.Core.Extensions;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Maui.Common.Extensions.CollectionExtensions;
using NORRATEC.Maui.Common.Extensions.DecimalExtensions;
using NORRATEC.Maui.Common.Helpers;
using NORRATEC.Maui.Helpers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Expander;
using SolbeLio.Common;
using SolbeLio.DI.Builders;
using SolbeLio.Maui.Common.Extensions;
using SolbeLio.Maui.Common.Toolbox;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using Microsoft.Extensions.DependencyInjection;
// ReSharper disable ClassNeverInstantiated.Global

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent : ContentView
{
    #region Properties: Private
    
    /// <summary>
    /// Resolved once in the constructor and used for refetching the order, listing preparer
    /// employees, supplying instruction elements to the expanders and looking up donation
    /// charities.
    /// </summary>
    private readonly IOrderService _orderService;
    
    #endregion
    
    #region Properties: Public
    
    ///<summary>
    /// Model passed to the viewmodel
    ///</summary>
    public OnlineOrderModel OrderModel { get; set; }

    #endregion
    
    /// <summary>
    /// Sets BindingContext to the component itself so bindings in the XAML resolve against its own
    /// properties such as OrderModel; GetRequiredService throws if no IOrderService is registered
    /// in the container.
    /// </summary>
    public OrderDetailsComponent()
    {
        InitializeComponent();
        BindingContext = this;
        _orderService = AppCore.Instance.DiContainer.Services.GetRequiredService<IOrderService>();
    }
    
    #region Initialize Methods
    
    /// <summary>
    ///     Initialize the component
    /// </summary>
    internal void Initialize()
    {
        // OrderModel must be assigned before this runs, otherwise the schedule, surcharge and
        // order line loaders return without touching the UI.
        LoadOrderSchedules();
        LoadOrderSurcharges();
        LoadOrderLines();
        InitializeSalesTax();
    }
    
    public void RefreshOrder()
    {
        // The refetch and the rebuild run inside the dispatched callback, so child views are
        // created on the dispatcher's thread; OrderModel must be non-null here because its OrderId
        // is read to fetch the fresh copy.
        Dispatcher.Dispatch(() =>
        {
            OrderModel = _orderService.GetOnlineOrder(OrderModel.OrderId);
            Initialize();
        });
    }
    
    #endregion
    
    #region Load Methods
    
     /// <summary>
    ///  Loads the Schedules
    /// </summary>
    private void LoadOrderSchedules()
    {
        if(OrderModel == null) return;
        
        var checkingOSchedule = OrderModel.PickingOrDeliverySchedule;
        // A null or empty schedule list leaves the picker collection and the time labels exactly
        // as a previous call left them.
        if (checkingOSchedule is not { Count: > 0 }) return;
        
        // The count check above guarantees a first element, so the preparation time picker is
        // shown only when that first schedule has Id 0.
        PreparationTimePickerLayout.IsVisible = checkingOSchedule.FirstOrDefault().Id == 0;
        
        // The style is applied to the labels only when valid, but it is still passed to the wheel
        // picker below either way.
        var (style, validStyle) = AppCore.Settings.Styling.CustomComponents.OrderDetailsComponent.As<OrderDetailsComponentStyle>();
        if (validStyle)
        {
            OrderReadyTimeText.Style = style.OrderReadyTimeTextStyle;
            OrderReadyTimeKey.Style = style.OrderReadyTimeLabelStyle;
            RequestedOrderReadyTimeText.Style = style.RequestedOrderReadyTimeTextStyle;
            RequestedOrderReadyTimeKey.Style = style.RequestedOrderReadyTimeLabelStyle;
            OrderPressdOnText.Style = style.OrderPressedTextStyle;
            OrderPressdOnKey.Style = style.OrderPressedLabelStyle;
            OrderPaidOnText.Style = style.OrderPaidTextStyle;
            OrderPaidOnKey.Style = style.OrderPaidLabelStyle;
        }
        
        // Each entry pairs a display text with either a selector over the (schedule, time) list
        // or, in the third entry, a ready-made list of preparer full names; the first text depends
        // on the military time setting.
        DisplayNestedUiFactory nestedUiFactory = new(); // Create the factory
        var lambdaExpression = AppCore.Settings.Globalization.UseMilitaryTime;
        nestedUiFactory.AddEntry(
                CoreUtils.GetBeKindNotes(lambdaExpression.Value),
                GrabDay) // <== Pass in our method we use to retrieve the day
            .AddEntry("The Kitchen is Now Prepared To Grab and Go",
                GrabSingle) // <== Pass in our method we use to retrieve the schedule element(s)
            .AddEntry("The Kitchen Staff are hard at work preparing", _orderService.GetAllOrderLinePreparerEmployees(OrderModel.OrderId).Select(e => e.FullName).ToList());
        
        // A wheel-type picker that uses GrabDay for its day and GrabMultiple to offer every
        // schedule time.
        NestedUiElement preparationTimePicker = new (
            FrameType.Wheel,
            "The Kitchen Requires a Specific Time",
            GrabDay, // <== Pass in our method we use to retrieve the day,
            GrabMultiple,
            style: style
        );
        
        // Clearing first means the collection ends up holding exactly the two generated pickers
        // after each load, both built from the same schedule list.
        PickerCollection.Clear();
        PickerCollection.Add(nestedUiFactory.GenerateNestedUi("WARNING!", checkingOSchedule));
        PickerCollection.Add(preparationTimePicker.GenerateNestedUi("WARNING!", checkingOSchedule));
        
        // On an empty list GrabDay yields the default tuple and so DateTime.MinValue, whereas
        // GrabSingle calls First and throws InvalidOperationException; all three read only the
        // time part and ignore the schedule text.
        DateTime GrabDay(List<(string schedule, DateTime scheduletime)> element) => element.FirstOrDefault().scheduletime;
        List<DateTime> GrabMultiple(List<(string schedule, DateTime scheduletime)> element) => element.Select(time => time.scheduletime).ToList();
        DateTime GrabSingle(List<(string schedule, DateTime scheduletime)> element) => element.First().scheduletime;

         // Add the remaining
         List<(string, DateTime)> readyList = [(string.Empty, OrderModel.OrderScheduleReady)];
         List<(string, DateTime)> requestedList = [(string.Empty, OrderModel.OrderScheduleRequest)];
         List<(string, DateTime)> paidList = [(string.Empty, OrderModel.OrderSchedulePaid)];
         List<(string, DateTime)> createList = [(string.Empty, OrderModel.OrderScheduleCreate)];
         
         // Each timestamp is wrapped in a one-item list with an empty schedule text because
         // DisplayAsText takes the same list-of-tuples shape as the schedule entries.
         OrderReadyTimeText.Text = nestedUiFactory.DisplayAsText("Ready Time Picker", readyList);
         RequestedOrderReadyTimeText.Text = nestedUiFactory.DisplayAsText("Requested Ready Time Picker", requestedList);
         OrderPaidOnText.Text = nestedUiFactory.DisplayAsText("Time Ordered Placed", paidList);
         OrderPressdOnText.Text = nestedUiFactory.DisplayAsText("Time Order Prepared", createList);
     }
     
     /// <summary>
     ///     Loads the Surcharges
     /// </summary>
     private void LoadOrderSurcharges()
     {
         if(OrderModel == null) return;

         if (OrderModel.IncurredSurcharges is not { Count: > 0 }) return;
         
         // Besides the valid flag, style is checked for null here, since the surcharge frame
         // colour and corner radius are read straight from it.
         var (style, validStyle) = AppCore.Settings.Styling.CustomComponents.OrderDetailsComponent.As<OrderDetailsComponentStyle>();
         if (validStyle && style is not null)
         {
             OrderSurchargesLayout.BackgroundColor = style.SurchargeFrameStyle.BackgroundColor;
             OrderSurchargesLayout.CornerRadius = style.SurchargeFrameStyle.CornerRadius;
             OrderIncurredSurchargesNo.Style = style.SurchargeTextStyle;
             OrderIncurredSurchargesNo.TextColor = style.SurchargeTextColor;
         }

         // Removing the old rows first keeps a refresh from appending a second copy of every
         // surcharge.
         OrderSurchargesLayout.Children.Clear();
         foreach (OnlineOrderSurchargeModel item in OrderModel.IncurredSurcharges)
         {
             Label nameLabel = new();
             // With Source set to the style, the getter returns (value, true) only for a non-null
             // style; otherwise it returns the default pair, the binding supplies no value, and
             // the label keeps its own default style.
             nameLabel.SetBinding(Label.StyleProperty, new TypedBinding<OrderDetailsComponentStyle, Style>(
                 b => b is not null ? (b.SurchargeTextStyle, true) : default, null, null) { Source = style });
             nameLabel.SetBinding(Label.TextColorProperty, new TypedBinding<OrderDetailsComponentStyle, Color>(
                 b => b is not null ? (b.SurchargeTextColor, true) : default, null, null) { Source = style });
             // The handler entry subscribes to the surcharge item's CustomerFriendlyName change
             // notification, so the label text follows the model if it raises PropertyChanged.
             nameLabel.SetBinding(Label.TextProperty, new TypedBinding<OnlineOrderSurchargeModel, string>(
                 b => (b.CustomerFriendlyName, true), null,
                 [new(b => b, nameof(OnlineOrderSurchargeModel.CustomerFriendlyName))]) { Source = item });

             Label amountLabel = new();
             amountLabel.SetBinding(Label.StyleProperty, new TypedBinding<OrderDetailsComponentStyle, Style>(
                 b => b is not null ? (b.SurchargeTextStyle, true) : default, null, null) { Source = style });
             amountLabel.SetBinding(Label.TextColorProperty, new TypedBinding<OrderDetailsComponentStyle, Color>(
                 b => b is not null ? (b.SurchargeTextColor, true) : default, null, null) { Source = style });
             // StringFormat "{0:C}" renders the decimal as currency in the current culture, for
             // example 2.5 becomes "$2.50" under en-US.
             amountLabel.SetBinding(Label.TextProperty, new TypedBinding<OnlineOrderSurchargeModel, decimal>(
                 b => (b.AmountApplied, true), null,
                 [new(b => b, nameof(OnlineOrderSurchargeModel.AmountApplied))]) { Source = item, StringFormat = "{0:C}" });

             OrderSurchargesLayout.Children.Add(new HorizontalStackLayout
             {
                 Children = { nameLabel, amountLabel }
             });
         }
     }
    
    /// <summary>
    ///     Loads the Order Lines
    /// </summary>
    private void LoadOrderLines()
    {
        // Any exception while building the lines is caught below and shown as an alert rather than
        // propagated to the caller.
        try
        {
            if(OrderModel == null) return;
            OrderLinesLayout.Children.Clear();
            // Tracks whether the charity row has been inserted. The check below builds a new key
            // every time, so it finds an earlier entry only if LabelDisplayPair compares by value.
            ConcurrentDictionary<LabelDisplayPair, EasyExpander> dForDonations = new();

            foreach (var orderLine in OrderModel.OrderLines)
            {
                // A fresh factory per line whose Routine points at the service method that
                // supplies each line's instruction elements.
                ExpanderDisplayFactory expander = new()
                {
                    LabelDisplayType = LabelDisplayType.LabelOnTop,
                    Routine = _orderService.GetOrderLineInstructionElements
                };
                // The filter lambda accepts only IOrderLineComponent items, returning an empty
                // collection and false for others. It marks an item as default when any of the
                // line's own components has the same Id and is flagged default, then returns the
                // applied component.
                EasyExpander easyExpander = expander.CreateExpander(orderLine.ProductName, TypeDiscovery.MealType, (orderLine.LineOrderComponents, orderLine.Quantity, orderLine.OrderModifierRules, orderLine.ModifierCollections),
                    order =>
                    {
                        bool accepted = order.Component is IOrderLineComponent;

                        if (!accepted) return ([], false); // Return an empty collection if it is not in the bucket we want

                        order.IsSelectedAsDefault = orderLine.LineOrderComponents.Any(f => f.Id == order.Id && f.IsSelectedAsDefault); // Determine which selections should be highlighted (default) 

                        return ([order.ApplyComponent()], true);
                    });

                // The charity row needs a positive charity id, a positive donation rate and no
                // earlier insertion, so at most one expander in the order receives it.
                if (orderLine.DonationCharityId > 0 && orderLine.DonationRate > 0m && !dForDonations.ContainsKey(new LabelDisplayPair("CareKit Charity","charitydisplay")))
                {
                    // The amount shown is the line's DonationRate multiplied by its Quantity
                    // through Multiply. The charity is passed as a deferred lookup from
                    // GetDonationCharity, so the service is queried only when the expander invokes
                    // it.
                    easyExpander.Insert(0, new LabelDisplayPair("CareKit Charity","charitydisplay"), $"This order raised {orderLine.DonationRate.Multiply(orderLine.Quantity, true):C} for",$"The {AppCore.Settings.General.BusinessName} Charity fund that was donated to",GetDonationCharity(orderLine.DonationCharityId));
                    dForDonations.TryAdd(new LabelDisplayPair("CareKit Charity", "charitydisplay"), easyExpander);
                }
                OrderLinesLayout.Children.Add(easyExpander);
            }

            // A positive donation total adds one more expander that offers the other charities.
            if (OrderModel.TotalDonations > 0)
            {
                ExpanderDisplayFactory expander = new()
                {
                    LabelDisplayType = LabelDisplayType.LabelOnTop,
                    Routine = _orderService.GetOrderLineInstructionElements
                };

                DonatableItemsCollection? chosenDonationCharities = [];

                // Reads charity collection 1 and drops the order's own charity and any zero-rate
                // entry; with charities 1, 2 and 3 at rates 1, 1 and 0 and an order charity of 1,
                // only charity 2 remains.
                if (_orderService.GetDonationCharityCollectionById(1) is { } donation)
                {
                    var arr = donation.Charities;

                    chosenDonationCharities = [..arr.Where(item => item.Id != OrderModel.DonationCharityId && item.Rate > 0m)];
                }
                
                // The variable starts as an empty collection and is only reassigned to a
                // collection expression, so this branch always runs, even when the filter left no
                // charities.
                if(chosenDonationCharities != null)
                {
                    // Built with quantity 1, empty rules and no modifier collections; the filter
                    // clears IsSelectedAsDefault, so no charity appears pre-selected.
                    EasyExpander moneyChargeExpander = expander.CreateExpander("Your generosity matters! ", TypeDiscovery.MealType,
                        (chosenDonationCharities, 1, string.Empty,[]),
                        order =>
                        {
                            bool accepted = order.Component is IOrderLineComponent;

                            if (!accepted) return ([], false); // Return an empty collection if it is not in the bucket we want

                            order.IsSelectedAsDefault = false;

                            return ([order.ApplyComponent()], true);
                        });

                    // The second text uses the collection's Name, which is not copied by the
                    // collection expression above, so it comes from however
                    // DonatableItemsCollection is constructed.
                    moneyChargeExpander.Insert(0, new LabelDisplayPair("CareKit Charity", "charitydisplay"), $"You Can Add {OrderModel.TotalDonations:C} for",$"{chosenDonationCharities.Name} To The Pot!");
                    
                    OrderLinesLayout.Children.Add(moneyChargeExpander);
                    
                }
            }

            // A snapshot is taken because Children is cleared next, and every expander built above
            // is then re-parented into one horizontal row.
            var lineViews = OrderLinesLayout.Children.ToList();
            OrderLinesLayout.Children.Clear();
            HorizontalStackLayout linesRow = new();
            foreach (var lineView in lineViews) linesRow.Children.Add(lineView);

            // The parent starts collapsed with a 500 ms animation; its content is an explanatory
            // label above a horizontal scroll view holding the row of line expanders, with the
            // scroll bar hidden.
            SfExpander parentExpander = new()
            {
                AnimationDuration = 500,
                IsExpanded = false,
                BackgroundColor = 11793426.ToColor(),
                Margin = new Thickness(15, 5),
                Content = new VerticalStackLayout()
                {
                    Children =
                    {
                        new Label
                        {
                            Text = "This display shows each individual order line in your order and the submodifiers associated with each order line.  What you see here is the details for item in your order with all of the submodifiers, and details associated with that order item. Please review this before sending this online order.  This order tells the CareKit Operator how to build your meal.  ",
                            FontFamily = "HandOswaldRegular",
                            FontSize = 18,
                            Margin = new Thickness(0, 0, 0, 0),
                            TextColor = 2369869.ToColor()
                        },
                        new Microsoft.Maui.Controls.ScrollView
                        {
                            Content = linesRow,
                            Orientation = ScrollOrientation.Horizontal,
                            HorizontalScrollBarVisibility = ScrollBarVisibility.Never
                        }

                    }
                }
            };
            
            // Count covers OrderLines only, not the donation expander; for example 3 gives "3
            // Individual Items Are Contained In This Order", 1 gives the single-item text, and 0
            // gives the no-items text.
            int count = OrderModel.OrderLines.Count;
            string headerTextForHeader = count switch
            {
                > 1 => $"{count} Individual Items Are Contained In This Order",
                1 => "The Order Has Only 1 Item",
                _ => "There Are No Items In This Order!"
            };

            // Row 0 overlays the icon, aligned start, with the centred title label; row 1 holds
            // the item count summary. The star row takes the remaining height and the auto row
            // sizes to its label.
            Microsoft.Maui.Controls.Grid headerTemplate = new()
            {   
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                WidthRequest = 350,
                RowDefinitions =
                {
                            
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },

                },
                Children =
                {
                    new Image
                    {
                        Source = "taxicon.png",
                        HeightRequest = 50,
                        WidthRequest = 50,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        Aspect = Aspect.AspectFit,
                        ZIndex = 5
                    }.Row(0).Column(0),

                    new Label
                    {
                        Text = "Review Your Full Order",
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontFamily = "HandOswaldBold",
                        FontSize = 30,
                        ZIndex = 5
                    }.Row(0).Column(0),

                    new Label
                    {
                        Text = headerTextForHeader,
                        FontSize = count > 1 ? 25 : 30,
                        TextColor = 2369869.ToColor(),
                        VerticalTextAlignment = TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontAttributes = FontAttributes.Bold,
                        FontFamily = "HandOswaldBold"
                    }.Row(1)

                }
            };

            // ReSharper disable once HeapView.ObjectAllocation
            var info = new PropertyExpression<DisplayInfo>("DisplayInfo", _ => AppCore.GetCurrentDevice.DisplayInfo);
            // Sizes are adjusted only with a valid style. The switch subject is unused and each
            // guard calls ToProperty again. Within the Label children the first is the title and
            // the last is the summary. A width of 1200 falls in the second case: icon 50 by 50,
            // title 25, summary 20 for several items or 30 otherwise.
            var (style, validStyle) = AppCore.Settings.Styling.CustomComponents.OrderDetailsComponent.As<OrderDetailsComponentStyle>();
            if(validStyle && style is not null)
                switch (info.ToProperty())
                {
                    case var _ when info.ToProperty().Width <= 960:
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().HeightRequest = 20;
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().WidthRequest = 20;
                        headerTemplate.Children.OfType<Label>().FirstOrDefault().FontSize = 15;
                        headerTemplate.Children.OfType<Label>().LastOrDefault().FontSize = count > 1 ? 15 : 20;
                        break;
                    case var _ when info.ToProperty().Width <= 1400:
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().HeightRequest = 50;
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().WidthRequest = 50;
                        headerTemplate.Children.OfType<Label>().FirstOrDefault().FontSize = 25;
                        headerTemplate.Children.OfType<Label>().LastOrDefault().FontSize = count > 1 ? 20 : 30;
                        break;
                    default:
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().HeightRequest = 100;
                        headerTemplate.Children.OfType<Image>().FirstOrDefault().WidthRequest = 100;
                        headerTemplate.Children.OfType<Label>().FirstOrDefault().FontSize = 30;
                        headerTemplate.Children.OfType<Label>().LastOrDefault().FontSize = count > 1 ? 25 : 30;
                        break;
                }

            parentExpander.Header = headerTemplate;
            // The parent expander is added to OrderLinesLayout after the line views were moved
            // into the expander's scroll view.
            OrderLinesLayout.Children.Add(parentExpander);
        }
        catch (Exception error)
        {
            // By this point OrderLinesLayout may have been cleared and only partly rebuilt, so the
            // alert can appear alongside an incomplete order view.
            DisplayEasyExpanders.DisplayErrorAlert(ex: error);
        }
    }

    #endregion
    
    #region Class Initialized: Helper Methods
    
    /// <summary>
    /// Returns a closure that captures charityId, so each invocation queries the order service
    /// again and returns whatever it returns then, null included.
    /// </summary>
    private Func<DonationCharity?> GetDonationCharity(int charityId)
    {
        return () => _orderService.GetDonationCharityById(charityId);
    }
    
    #endregion
}
