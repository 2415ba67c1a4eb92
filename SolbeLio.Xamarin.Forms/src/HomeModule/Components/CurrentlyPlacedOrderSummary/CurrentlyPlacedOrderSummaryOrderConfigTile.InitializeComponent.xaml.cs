/*
 * Builds the placed-order card in code, binding its labels to the host's CurrentlyPlacedOrder;
 * whether SelectedSeatPosition or TableNo is set chooses seat, table or address-and-directions
 * rows.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
	public partial class CurrentlyPlacedOrderSummaryOrderConfigTile : ContentView
	{
		/// <summary>
		/// The pickup-time label binds to the directions button's IsVisible, inverted, so it
		/// appears only when a seat or table hides that button.
		/// </summary>
		private void InitializeComponent()
		{
			Binding HostBinding(string path, IValueConverter converter = null, string stringFormat = null)
				=> new Binding(path, BindingMode.Default, converter, null, stringFormat, this);

			var directionsButton = new LinkButton();

			INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("CurrentlyPlacedOrderSummaryOrderConfigTileHost", this);
			if (StyleId == null)
				StyleId = "CurrentlyPlacedOrderSummaryOrderConfigTileHost";
			nameScope.RegisterName("DirectionsButton", directionsButton);
			if (directionsButton.StyleId == null)
				directionsButton.StyleId = "DirectionsButton";
			CurrentlyPlacedOrderSummaryOrderConfigTileHost = this;
			DirectionsButton = directionsButton;

			var card = new global::Xamarin.Forms.PancakeView.PancakeView();
			card.BackgroundColor = Colors.SurfaceMinimal;
			card.SetValue(global::Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, new CornerRadius(10));
			card.SetValue(global::Xamarin.Forms.PancakeView.PancakeView.ShadowProperty, Styles.Shadow1);

			var content = new StackLayout { Padding = new Thickness(20, 24, 20, 16) };

			// Order type
			var orderTypeLabel = new Label();
			orderTypeLabel.Style = Styles.TinyLabel;
			orderTypeLabel.TextColor = Colors.TextDark;
			orderTypeLabel.TextTransform = TextTransform.Uppercase;
			orderTypeLabel.SetBinding(Label.TextProperty,
				HostBinding("CurrentlyPlacedOrder.OrderType.Description", stringFormat: TextResources.CheckoutPopupOrderTypeLabelText));
			var orderTypeTrigger = new DataTrigger(typeof(Label))
			{
				Binding = HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition", new IsNotNullOrEmptyConverter()),
				Value = "True"
			};
			orderTypeTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = TextResources.CheckoutPopupDeliveryOrderText });
			orderTypeLabel.Triggers.Add(orderTypeTrigger);
			content.Children.Add(orderTypeLabel);

			// Order description and store
			var headerStack = new StackLayout();
			headerStack.Spacing = 3;
			headerStack.Margin = new Thickness(0, 12, 0, 0);
			headerStack.Orientation = StackOrientation.Horizontal;

			var descriptionLabel = new Label();
			descriptionLabel.Style = Styles.MenuHeader;
			descriptionLabel.TextColor = Colors.TextPrimary;
			descriptionLabel.SetBinding(Label.TextProperty, HostBinding("CurrentlyPlacedOrder.OrderType.Description"));
			var descriptionTrigger = new DataTrigger(typeof(Label))
			{
				Binding = HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition", new IsNotNullOrEmptyConverter()),
				Value = "True"
			};
			descriptionTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = TextResources.CheckoutPopupDeliveryOrderDescriptionText });
			descriptionLabel.Triggers.Add(descriptionTrigger);
			headerStack.Children.Add(descriptionLabel);

			var storeLabel = new Label();
			storeLabel.Style = Styles.MenuHeader;
			storeLabel.TextColor = Colors.TextPrimary;
			storeLabel.SetBinding(Label.TextProperty,
				HostBinding("CurrentlyPlacedOrder.Location.FriendlyName", stringFormat: TextResources.CheckoutPopupStoreLabelText));
			headerStack.Children.Add(storeLabel);
			content.Children.Add(headerStack);

			// Address and distance
			var addressFlex = new FlexLayout();
			addressFlex.Margin = new Thickness(0, 5, 0, 0);
			addressFlex.AlignContent = FlexAlignContent.Start;
			addressFlex.AlignItems = FlexAlignItems.Start;
			addressFlex.JustifyContent = FlexJustify.Start;
			addressFlex.Wrap = FlexWrap.Wrap;
			var addressVisibility = new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
			};
			addressVisibility.Bindings.Add(HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition", new IsNullOrEmptyConverter()));
			addressVisibility.Bindings.Add(HostBinding("CurrentlyPlacedOrder.TableNo", new IsNullOrEmptyConverter()));
			addressFlex.SetBinding(VisualElement.IsVisibleProperty, addressVisibility);

			var addressLabel = new Label();
			addressLabel.Style = Styles.TinyLabel;
			addressLabel.TextColor = Colors.TextPrimary;
			addressLabel.SetBinding(Label.TextProperty, HostBinding("CurrentlyPlacedOrder.Location.Address"));
			addressFlex.Children.Add(addressLabel);

			var separatorLabel = new Label();
			separatorLabel.SetBinding(VisualElement.IsVisibleProperty,
				HostBinding("CurrentlyPlacedOrder.Location.Distance", new IsNotNullOrEmptyConverter()));
			separatorLabel.Style = Styles.TinyLabel;
			separatorLabel.TextColor = Colors.TextPrimary;
			separatorLabel.Text = " • ";
			addressFlex.Children.Add(separatorLabel);

			var distanceLabel = new Label();
			distanceLabel.SetBinding(VisualElement.IsVisibleProperty,
				HostBinding("CurrentlyPlacedOrder.Location.Distance", new IsNotNullOrEmptyConverter()));
			distanceLabel.Style = Styles.TinyLabel;
			distanceLabel.TextColor = Colors.TextPrimary;
			distanceLabel.SetBinding(Label.TextProperty,
				HostBinding("CurrentlyPlacedOrder.Location.Distance", stringFormat: TextResources.CheckoutPopupDistanceLabelText));
			addressFlex.Children.Add(distanceLabel);
			content.Children.Add(addressFlex);

			// Seat position
			var seatLabel = new Label();
			seatLabel.SetBinding(VisualElement.IsVisibleProperty,
				HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition", new IsNotNullOrEmptyConverter()));
			seatLabel.Style = Styles.TinyLabel;
			seatLabel.Margin = new Thickness(0, 10, 0, 0);
			seatLabel.TextColor = Colors.TextPrimary;
			var rowSpan = new Span();
			rowSpan.SetBinding(Span.TextProperty,
				HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition.RowNo", stringFormat: "Row {0}"));
			var seatSpan = new Span();
			seatSpan.SetBinding(Span.TextProperty,
				HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition.SeatNo", stringFormat: ", Seat {0}"));
			var seatText = new FormattedString();
			seatText.Spans.Add(rowSpan);
			seatText.Spans.Add(seatSpan);
			seatLabel.FormattedText = seatText;
			content.Children.Add(seatLabel);

			// Table
			var tableLabel = new Label();
			tableLabel.SetBinding(VisualElement.IsVisibleProperty,
				HostBinding("CurrentlyPlacedOrder.TableNo", new IsNotNullOrEmptyConverter()));
			tableLabel.Style = Styles.TinyLabel;
			tableLabel.Margin = new Thickness(0, 10, 0, 0);
			tableLabel.TextColor = Colors.TextPrimary;
			tableLabel.SetBinding(Label.TextProperty,
				HostBinding("CurrentlyPlacedOrder.TableNo", stringFormat: TextResources.CurrentlyPlacedOrderTableTextFormat));
			content.Children.Add(tableLabel);

			var divider = new BoxView();
			divider.HeightRequest = 1.6;
			divider.Margin = new Thickness(0, 12, 0, 0);
			divider.BackgroundColor = Colors.BorderMedium;
			content.Children.Add(divider);

			// Pickup directions
			directionsButton.Margin = new Thickness(0, 12, 0, 0);
			directionsButton.SetBinding(LinkButton.CommandProperty, HostBinding("GetDirectionsCommand"));
			directionsButton.SetValue(LinkButton.TextProperty, TextResources.OrderSummaryGetPickupDirectionsText);
			var directionsVisibility = new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
			};
			directionsVisibility.Bindings.Add(HostBinding("CurrentlyPlacedOrder.SelectedSeatPosition", new IsNullOrEmptyConverter()));
			directionsVisibility.Bindings.Add(HostBinding("CurrentlyPlacedOrder.TableNo", new IsNullOrEmptyConverter()));
			directionsButton.SetBinding(VisualElement.IsVisibleProperty, directionsVisibility);
			content.Children.Add(directionsButton);

			// Time left until pickup
			var pickupTimeLabel = new Label();
			pickupTimeLabel.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("IsVisible", BindingMode.Default, new InvertedBoolConverter(), null, null, directionsButton));
			pickupTimeLabel.Style = Styles.TinyLabel;
			pickupTimeLabel.Margin = new Thickness(0, 12, 0, 0);
			pickupTimeLabel.TextColor = Colors.TextPrimary;
			pickupTimeLabel.SetBinding(Label.TextProperty,
				HostBinding("CurrentlyPlacedOrder.TimeLeftUntilPickup.TotalMinutes", stringFormat: TextResources.OrderSummaryDineInTableLabelText));
			content.Children.Add(pickupTimeLabel);

			card.Content = content;
			Content = card;
		}
	}
}
