/*
 * Builds the home page's current-order section in code as a data template. A ContentView wraps a
 * grid, and the grid takes the enclosing HomeViewModel as its context. The grid shows only for a
 * qualifying order. Inside it, one of two order cards is shown, depending on the view model's
 * step-progress flag, and both cards share the same order and summary command.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components.Cards;
using SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView
{
    private sealed partial class CurrentlyPlacedOrderSectionLoader
    {
        /// <summary>
        /// Returns a new ContentView on each call, so each use of the template gets its own grid,
        /// cards and bindings.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var currentOrderContainer = new Grid
            {
                StyleId = "CurrentOrderContainer"
            };
            var view = new ContentView();

            // The wrapper gets no binding context of its own; the grid's bindings below locate
            // their view model through the visual tree instead.
            view.SetValue(BindableObject.BindingContextProperty, null);
            // The wrapper copies the grid's visibility, so when the multibinding hides the grid
            // the wrapper hides as well.
            view.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible", source: currentOrderContainer));

            // The "." path binds the grid to the HomeViewModel itself, so the cards' plain paths
            // such as CurrentlyPlacedOrder resolve against it.
            currentOrderContainer.SetBinding(BindableObject.BindingContextProperty, new Binding(".",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            currentOrderContainer.Margin = new Thickness(20, 0);

            // With condition All, the panel shows only when the status equals Success and the
            // order has no partial member; one false value hides it.
            var containerVisibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
            };
            containerVisibility.Bindings.Add(new Binding("CurrentlyPlacedOrder.TransactionStatus",
                converter: new IsEqualConverter(),
                converterParameter: TransactionStatus.Success,
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)))
            {
                // Supplies a substitute value when this binding yields null.
                TargetNullValue = "False"
            });
            containerVisibility.Bindings.Add(new Binding("CurrentlyPlacedOrder.OnlineOrder.PartialMember",
                converter: new IsNullConverter(),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            currentOrderContainer.SetBinding(VisualElement.IsVisibleProperty, containerVisibility);

            var stepProgressCard = new CurrentlyPlacedOrderStepProgressCard();
            // Paired with the inverted binding on the order card below, so exactly one card shows:
            // true shows this card and hides the other, and false does the reverse.
            stepProgressCard.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUsingStepProgressBar"));
            stepProgressCard.SetBinding(CurrentlyPlacedOrderStepProgressCard.CurrentlyPlacedOrderProperty, new Binding("CurrentlyPlacedOrder"));
            stepProgressCard.SetBinding(CurrentlyPlacedOrderStepProgressCard.DetailsCommandProperty, new Binding("ShowOrderSummaryCommand"));
            currentOrderContainer.Children.Add(stepProgressCard);

            var orderCard = new CurrentlyPlacedOrderCard();
            orderCard.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUsingStepProgressBar", converter: new InvertedBoolConverter()));
            orderCard.SetBinding(CurrentlyPlacedOrderCard.CurrentlyPlacedOrderProperty, new Binding("CurrentlyPlacedOrder"));
            orderCard.SetBinding(CurrentlyPlacedOrderCard.ForceHideProgressBarProperty, new Binding("HideOrderTracker"));
            orderCard.SetBinding(CurrentlyPlacedOrderCard.ArrivalCommandProperty, new Binding("ArrivalCommand"));
            orderCard.SetBinding(CurrentlyPlacedOrderCard.DetailsCommandProperty, new Binding("ShowOrderSummaryCommand"));
            orderCard.SetBinding(CurrentlyPlacedOrderCard.TrackDeliveryCommandProperty, new Binding("OpenExternalLinkCommand"));
            currentOrderContainer.Children.Add(orderCard);

            // The grid is the wrapper's only child.
            view.Content = currentOrderContainer;
            return view;
        }
    }
}
