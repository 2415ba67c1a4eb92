/*
 * Runs a popup that switches between a list of saved addresses and a view for adding a new one.
 * The constructor subscribes to the view model's State and the add-address component's
 * SelectedAddress. A change in either reruns OnStateChanged, which cross-fades the views for the
 * current state. Bottom padding is read from the confirm button when the appearing animation
 * begins and applied when it ends.
 */
using NORRATEC.Interfaces;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Views;
using NORRATEC.Mvvm.Interfaces.Maui;
using MITAREL.Core.Extensions;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class MyAddressesPopup : SolbeLioPopup<MyAddressesViewModel>
{
	#region Constructors

	public MyAddressesPopup(
		MyAddressesViewModel viewModel,
		IDeviceSpecificService deviceSpecificService)
		: base(viewModel, deviceSpecificService)
	{
		InitializeComponent();

		// Must follow InitializeComponent, because the handlers use named views created there.
		SubscribeToObservables();
	}

	#endregion
	
	#region Protected properties
	
	protected override View TopElementToApplySafeArea => HeaderView;
	protected override View BottomElementToApplySafeArea => ConfirmButton;
	
	#endregion
	
	#region Protected methods

	protected override void OnAppearingAnimationBegin()
	{
		base.OnAppearingAnimationBegin();

		// Stored here instead of applied, so the grid's padding changes only when the appearing
		// animation ends.
		_bottomElementPadding = new Thickness(0, 0, 0, ConfirmButton.AdditionalBottomPadding);
	}
	
	protected override void OnAppearingAnimationEnd()
	{
		base.OnAppearingAnimationEnd();
		
		MainGrid.Padding = _bottomElementPadding;
	}
	
	#endregion

	#region Private methods
	
	private void SubscribeToObservables()
	{
		Observable.Merge(
			ViewModel.GetPropertyChangedObservable(nameof(ViewModel.State)),
			ViewModel.AddNewAddressComponentViewModel.GetPropertyChangedObservable(nameof(ViewModel.AddNewAddressComponentViewModel.SelectedAddress)))
			.Subscribe(_ =>
			{
				OnStateChanged();
			})
			.DisposeWith(_disposable);
	}
	
	private void OnStateChanged()
	{
		// Any state other than AddressesList shows the add-address view.
		if (ViewModel.State == MyAddressesPopupState.AddressesList)
		{
			MainGrid.Padding = _bottomElementPadding;
			MyAddressesCollectionView.IsVisible = true;
			
			// Each fade starts from the view's current opacity, so an interrupted switch continues
			// from where it stopped. Of the 300 ms, fade-outs run from 0 to 180 ms and the fade-in
			// runs from 120 to 300 ms.
			new Animation
			{
				{ 0, 0.6, new Animation(v => AddNewAddressView.Opacity = v, AddNewAddressView.Opacity, 0) },
				{ 0, 0.6, new Animation(v => GoBackArrow.Opacity = v, GoBackArrow.Opacity, 0) },
				{ 0.4, 1, new Animation(v => MyAddressesCollectionView.Opacity = v, MyAddressesCollectionView.Opacity, 1) }
			}
				.DisposeWith(_disposable)
				.Commit(this, "StateChangedAnimation", length: 300, finished: (_, cancelled) =>
				{
					// Both branches commit under one name on this popup, so a newer switch can
					// cancel this one. Hiding is then skipped, so the views the new state needs
					// stay visible.
					if (cancelled) return;
					AddNewAddressView.IsVisible = false;
					GoBackArrow.IsVisible = false;
				});
		}
		else
		{
			AddNewAddressView.IsVisible = true;
			GoBackArrow.IsVisible = true;
			
			// Bottom padding is cleared in this state and restored from _bottomElementPadding when
			// the list returns.
			MainGrid.Padding = new Thickness();
			
			new Animation
			{
				{ 0, 0.6, new Animation(v => MyAddressesCollectionView.Opacity = v, MyAddressesCollectionView.Opacity, 0) },
				{ 0.4, 1, new Animation(v => AddNewAddressView.Opacity = v, AddNewAddressView.Opacity, 1) },
				{ 0.4, 1, new Animation(v => GoBackArrow.Opacity = v, GoBackArrow.Opacity, 1) }
			}
				.DisposeWith(_disposable)
				.Commit(this, "StateChangedAnimation", length: 300, finished: (_, cancelled) =>
				{
					if (cancelled) return;
					MyAddressesCollectionView.IsVisible= false;
				});
		}
	}
	
	#endregion
	
	#region IDisposable implementation

	private readonly CompositeDisposable _disposable = new CompositeDisposable();
	private bool _isDisposed;
	/// <summary>
	/// Holds zero until OnAppearingAnimationBegin reads the confirm button's extra bottom padding.
	/// </summary>
	private Thickness _bottomElementPadding;
	
	protected override void Dispose(bool disposing)
	{
		// Disposes the subscriptions and animations only once; the base call runs every time.
		if (!_isDisposed)
		{
			_isDisposed = true;
			
			if (disposing)
			{
				_disposable.Dispose();
			}
		}

		base.Dispose(disposing);
	}

	#endregion
}
