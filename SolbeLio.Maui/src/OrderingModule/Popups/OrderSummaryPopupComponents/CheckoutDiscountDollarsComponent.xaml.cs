/*
 * Lets a tap on the discount dollars entry area turn on redemption and focus the entry, but only
 * while redemption is off. When a binding context arrives, the tap handler is set for the current
 * flag value, then the view subscribes to changes of IsRedeemDiscountDollarsSelected so the
 * handler is rebuilt on each change. Subscriptions live in a composite disposable released by
 * Dispose.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.OrderingModule.Components.OrderSummary;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public sealed partial class CheckoutDiscountDollarsComponent : ContentView, IDisposable
{
	#region Properties

	/// <summary>
	/// Cleared before each resubscribe, so a new binding context replaces the previous subscription
	/// rather than adding to it.
	/// </summary>
	private readonly CompositeDisposable _disposable;
	private bool _isDisposed;

	/// <summary>
	/// The methods below assume BindingContext is an OrderSummaryViewModel.
	/// </summary>
	public OrderSummaryViewModel OrderSummaryViewModel => BindingContext as OrderSummaryViewModel;

	#endregion Properties

	#region Constructors

	public CheckoutDiscountDollarsComponent()
	{
		_disposable = [];

		InitializeComponent();
	}

	#endregion Constructors

	#region Methods

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		if (BindingContext is not null)
		{
			OnRedeemDiscountDollarsSelectedChanged();
			SubscribeToObservables();
		}
	}

	private void SubscribeToObservables()
	{
		_disposable.Clear();
		OrderSummaryViewModel.CurrentOrder.DiscountDollarsSelection
			.GetPropertyChangedObservable(nameof(DiscountDollarsSelectionModel.IsRedeemDiscountDollarsSelected))
			.Subscribe(_ => OnRedeemDiscountDollarsSelectedChanged())
			.DisposeWith(_disposable);
	}

	public void OnRedeemDiscountDollarsSelectedChanged()
	{
		// Clearing first keeps at most one tap recognizer, so repeated flag changes don't stack
		// handlers.
		DiscountDollarsEntryWrapper.GestureRecognizers.Clear();

		if (OrderSummaryViewModel.CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected)
		{
			return;
		}

		DiscountDollarsEntryWrapper.GestureRecognizers.Add(new TapGestureRecognizer
		{
			Command = new Command(() =>
			{
				// The recognizer exists only while the flag is off, so this toggle turns
				// redemption on, and the subscription then removes the recognizer.
				OrderSummaryViewModel.ToggleDiscountDollarsSelectedCommand.Execute(null);
				DiscountDollarsEntry.FocusEntry();
			})
		});
	}

	private void Dispose(bool disposing)
	{
		// Makes repeated Dispose calls no-ops.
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
		Dispose(disposing: true);
	}

	#endregion Methods
}
