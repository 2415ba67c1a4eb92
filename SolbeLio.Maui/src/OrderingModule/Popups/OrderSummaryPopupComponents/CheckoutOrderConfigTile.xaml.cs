/*
 * Shows a checkout tile that summarizes the bound order: its order type, the store or delivery
 * address, distance or seat details, delivery price, pickup or serving time, and whether the
 * preparation-time component is visible. When a binding context is set, the tile subscribes to the
 * view model's CurrentOrder and RecalculatedOnlineOrder. A change to either one posts
 * RefreshValues to the main thread. RefreshValues reads the current order once and hands it to
 * each method that sets the labels. The subscription is held in a CompositeDisposable, which is
 * cleared on every rebind and disposed by Dispose.
 */
using ApiService.DTO.Enums;
using NORRATEC.Extensions;
using ReactiveUI;
using System.Text;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Resources;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Core.Abstractions;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckoutOrderConfigTile : IDisposable
{
	private readonly CompositeDisposable _disposable;
	private bool _isDisposed;

	/// <summary>
	/// Yields null when the binding context is not an OrderSummaryViewModel.
	/// </summary>
	private OrderSummaryViewModel ViewModel => BindingContext as OrderSummaryViewModel;

	public CheckoutOrderConfigTile()
	{
		InitializeComponent();
		_disposable = new CompositeDisposable();
	}

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		if (BindingContext is not null)
		{
			SubscribeToObservables();
		}
	}

	private void SubscribeToObservables()
	{
		// Clear disposes the subscription made for the previous binding context but keeps the
		// container usable, so each rebind leaves exactly one live subscription.
		_disposable.Clear();

		// WhenAnyValue emits the current value on subscription, so the labels are filled right
		// after binding. The recalculated-order stream is projected to CurrentOrder so both
		// streams share one element type; the emitted value itself is ignored.
		ViewModel.WhenAnyValue(vm => vm.CurrentOrder)
			.Merge(ViewModel
				.WhenAnyValue(vm => vm.RecalculatedOnlineOrder)
				.Select(_ => ViewModel.CurrentOrder))
			.Subscribe(_ =>
			{
				// RefreshValues sets label text, so the work is posted to the main thread instead
				// of running on the notifying thread.
				MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(RefreshValues);
			})
			.DisposeWith(_disposable);
	}

	private void RefreshValues()
	{
		SolbeLioCurrentOrder currentOrder = ViewModel?.CurrentOrder;
		// Stops when there is no view model, no order, or IsSet is false or null; the labels keep
		// their previous text.
		if (currentOrder?.IsSet != true)
		{
			return;
		}

		RefreshPickUpTimeText(currentOrder);
		SetLocationTexts(currentOrder);
		OnPreparationTimeMinutesChanged(currentOrder);
	}

	private void SetLocationTexts(SolbeLioCurrentOrder currentOrder)
	{
		// Only a delivery order that has an address shows that address; every other order shows
		// the store label built from the location's friendly name.
		LocationLabel.Text = currentOrder.OrderType?.Category is OrderTypeCategory.Delivery && currentOrder.DeliveryAddress is not null
			? FormatDeliveryAddress(currentOrder.DeliveryAddress)
			: string.Format(TextResources.CheckoutPopupStoreLabelText, currentOrder.Location.FriendlyName);

		DistanceToLocationLabel.Text = GetDistanceText(currentOrder);
	}

	private static string FormatDeliveryAddress(BusinessLogic.Interfaces.Models.NorratecAddressModel deliveryAddress)
	{
		return DeliveryHelper.FormatAddressByCountry(
			deliveryAddress.Country,
			deliveryAddress.Building,
			deliveryAddress.Unit,
			deliveryAddress.Street);
	}

	private static string GetDistanceText(SolbeLioCurrentOrder currentOrder)
	{
		var location = currentOrder.Location;

		if (location is null)
		{
			return string.Empty;
		}

		// Precedence is table number first, then seat position, then the address and distance
		// line.
		if (currentOrder.TableNo is { } tableNo)
		{
			return string.Format(TextResources.CheckoutPopupDeliveryTableText, tableNo);
		}

		if (currentOrder.SeatPosition is { } seatPosition)
		{
			return string.Format(TextResources.CheckoutPopupDeliveryRowSeatText,
				seatPosition.RowNo,
				seatPosition.SeatNo);
		}

		var stringBuilder = new StringBuilder();
		if (!string.IsNullOrEmpty(location.Address))
		{
			stringBuilder.Append(location.Address);
		}

		// The divider is added only when there is an address and the location has a stored
		// Distance.
		if (!string.IsNullOrEmpty(location.Address) && location.Distance.HasValue)
		{
			stringBuilder.Append(TextResources.PointDividerText);
		}

		// For a delivery with an address, the distance is computed from the store position to the
		// delivery position instead of using the stored Distance.
		if (currentOrder.OrderType.Category is OrderTypeCategory.Delivery && currentOrder.DeliveryAddress is not null)
		{
			stringBuilder.Append(string.Format(TextResources.CheckoutPopupDistanceLabelText,
				location.Position.GetDistanceToTarget(currentOrder.DeliveryAddress.Position)));
		}
		else if (location.Distance.HasValue)
		{
			stringBuilder.Append(string.Format(TextResources.CheckoutPopupDistanceLabelText, location.Distance));
		}

		return stringBuilder.ToString();
	}

	private void RefreshPickUpTimeText(SolbeLioCurrentOrder currentOrder)
	{
		RefreshOrderTypeText(currentOrder);

		// The popup is reused, so an order that is not a delivery clears the last delivery's total.
		DeliveryPriceLabel.Text = currentOrder.OrderType.Category is OrderTypeCategory.Delivery
			? string.Format(TextResources.CheckoutPopupDeliveryTotalFormatText, ViewModel.DeliveryTotal)
			: string.Empty;

		// Delivery uses the recalculated estimated delivery time. A seated order shows the
		// selected date, or else the ASAP minutes. Any other order shows the selected date, then
		// the served-in time for a table with an estimate, then the estimate-aware text, and
		// finally the minimum pickup time from the order type, the location, or 0.
		PickupTimeLabel.Text = currentOrder.OrderType.Category is OrderTypeCategory.Delivery
			? DeliveryHelper.GetEstimatedDeliveryTimeText(ViewModel.RecalculatedOnlineOrder?.DeliveryDetails
			?.EstimatedDeliveryTimeInMinutes)
			: currentOrder.SeatPosition is not null
				? currentOrder.SelectedPickUpDate.HasValue
					? DeliveryHelper.FormatSelectedPickupDate(currentOrder.SelectedPickUpDate.Value, true)
					: string.Format(TextResources.CheckoutPopupAsapDeliveryInMinutesText, currentOrder.OrderType?.PickupTime ?? currentOrder.Location?.PickupTime ?? 0)
			: currentOrder.SelectedPickUpDate.HasValue
				? DeliveryHelper.FormatSelectedPickupDate(currentOrder.SelectedPickUpDate.Value, false)
				: currentOrder.TableNo.HasValue && ViewModel?.RecalculatedOnlineOrder
						?.EstimatedPreparationTimeInMinutes is int preparationTime
					? string.Format(TextResources.CheckoutPopupOrderWillBeServedInTimeLabelText,
						ViewModel?.RecalculatedOnlineOrder?.EstimatedPreparationTimeInMinutes)
					: ViewModel?.RecalculatedOnlineOrder?.EstimatedPreparationTimeInMinutes is not null
						? GetPickupTimeConsideringEstimatedPreparationTime(currentOrder)
						: string.Format(TextResources.CheckoutPopupMinimumPickUpTimeLabelText,
							currentOrder.OrderType.PickupTime ?? currentOrder.Location.PickupTime ?? 0);
	}

	private string GetPickupTimeConsideringEstimatedPreparationTime(SolbeLioCurrentOrder currentOrder)
	{
		var minimumPreparationTimeInMinutes = currentOrder.OrderType?.PickupTime ?? currentOrder.Location?.PickupTime ?? 0;

		// With a minimum of 15 and an estimate of 20, this returns empty.
		// OnPreparationTimeMinutesChanged then shows the preparation component instead. With an
		// estimate of 15, the minimum text is shown and the component stays hidden.
		if (ViewModel.RecalculatedOnlineOrder.EstimatedPreparationTimeInMinutes != minimumPreparationTimeInMinutes)
		{
			return string.Empty;
		}

		return string.Format(TextResources.CheckoutPopupMinimumPickUpTimeLabelText, minimumPreparationTimeInMinutes);
	}

	private void RefreshOrderTypeText(SolbeLioCurrentOrder currentOrder)
	{
		// Delivery first, then a seat number, then any seat position, and otherwise the order
		// type's own description.
		OrderTypeLabel.Text = currentOrder.OrderType.Category is OrderTypeCategory.Delivery
			? TextResources.CheckoutPopupDeliverToDescriptionLabelText
			: currentOrder.SeatPosition?.SeatNo is not null
				? TextResources.CheckoutPopupDeliveryDescriptionLabelText
				: currentOrder.SeatPosition is not null
					? TextResources.CheckoutPopupDineInDescriptionText
					: currentOrder.OrderType.Description;
	}

	private void OnPreparationTimeMinutesChanged(SolbeLioCurrentOrder currentOrder)
	{
		int? estimatedPreparationTimeInMinutes = ViewModel?.RecalculatedOnlineOrder?.EstimatedPreparationTimeInMinutes;

		// Visible only for an as-soon-as-possible, non-delivery order whose estimate exists and
		// differs from the minimum pickup time, which falls back to the order type, then the
		// location, then 0.
		PreparationTimeComponent.IsVisible =
			currentOrder.SelectedPickUpDate is null
			&& currentOrder.OrderType.Category is not OrderTypeCategory.Delivery
			&& estimatedPreparationTimeInMinutes.HasValue
			&& estimatedPreparationTimeInMinutes != (currentOrder.OrderType?.PickupTime ?? currentOrder.Location?.PickupTime ?? 0);
	}

	private void Dispose(bool disposing)
	{
		// Makes repeated Dispose calls no-ops, so the composite is disposed at most once.
		if (_isDisposed)
		{
			return;
		}

		if (disposing)
		{
			_disposable.Dispose();
		}

		_isDisposed = true;
	}

	public void Dispose()
	{
		Dispose(true);
	}
}
