/*
 * A view that slides vertically through TranslationY, from 0 (fully shown) to MaxTranslationY
 * (only the header left in view). Each header size change recomputes that limit, snaps the view to
 * it and hands it to OrderSwipeToDismissBehavior. The header's close command and, on Android,
 * swipe recognizers on the header start animations toward either end. Changes to TranslationY then
 * switch the header's close-popup and delivery buttons.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using DeviceInfo = Microsoft.Maui.Devices.DeviceInfo;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GuestCurrentlyPlacedOrderSummaryComponent : ContentView
{
	/// <summary>
	/// Show and close commit under this one name on the same owner, so starting either replaces an
	/// animation that is still running.
	/// </summary>
	private const string AnimateComponentName = "AnimateComponent";

	private SwipeGestureRecognizer _androidSwipeDownGestureRecognizer;
	private SwipeGestureRecognizer _androidSwipeUpGestureRecognizer;
	private Size _headerSize;

	public GuestCurrentlyPlacedOrderSummaryComponent()
	{
		InitializeComponent();

		HeaderComponent.CloseCommand = new RelayCommand(CloseComponent);
		HeaderComponent.Behaviors.Add(new EventToCommandBehavior
        {
	        EventName = nameof(SizeChanged),
	        Command = new Command(OnSizeChangedCommand)
        });

		if (DeviceInfo.Current.Platform == DevicePlatform.Android)
		{
			SetAndroidSpecificSettings();
		}
	}

	public Size HeaderSize
	{
		get => _headerSize;
		private set
		{
			if (value.Equals(_headerSize))
			{
				return;
			}

			_headerSize = value;
			OnPropertyChanged(nameof(HeaderSize));
		}
	}

	public double MaxTranslationY { get; private set; }

	protected override void OnPropertyChanged(string? propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		if (propertyName == nameof(TranslationY))
		{
			switch (TranslationY)
			{
				// Custom logic to manage close popup button opacity instead of data binding, because of poor performance.
				case 0 when HeaderComponent.ClosePopupGridOpacity < 1:
					HeaderComponent.HideDeliveryButton = true;
					HeaderComponent.RefreshClosePopupButton(false);
					HeaderComponent.SetClosePopupGridInputTransparent(false);
					break;
				// Any offset other than exactly 0, including in-between animation values, hides
				// the close button and lets touches pass through. The opacity guards stop it
				// refreshing on every frame.
				case not 0 when HeaderComponent.ClosePopupGridOpacity > 0:
					HeaderComponent.HideDeliveryButton = false;
					HeaderComponent.RefreshClosePopupButton(true);
					HeaderComponent.SetClosePopupGridInputTransparent(true);
					break;
			}
		}
	}

	private void SetAndroidSpecificSettings()
	{
		// Removing before creating means repeated calls leave just one pair of recognizers on the
		// header.
		HeaderComponent.GestureRecognizers.Remove(_androidSwipeDownGestureRecognizer);
		HeaderComponent.GestureRecognizers.Remove(_androidSwipeUpGestureRecognizer);

		// Workaround for issue with gesture recognisers on Android
		_androidSwipeDownGestureRecognizer = new SwipeGestureRecognizer
		{
			Direction = SwipeDirection.Down
		};

		_androidSwipeUpGestureRecognizer = new SwipeGestureRecognizer
		{
			Direction = SwipeDirection.Up
		};

		_androidSwipeDownGestureRecognizer.Swiped += AndroidSwipeDownGestureRecognizerOnSwiped;
		_androidSwipeUpGestureRecognizer.Swiped += AndroidSwipeUpGestureRecognizerOnSwiped;

		HeaderComponent.GestureRecognizers.Add(_androidSwipeDownGestureRecognizer);
		HeaderComponent.GestureRecognizers.Add(_androidSwipeUpGestureRecognizer);
	}

	private void OnSizeChangedCommand()
	{
		var headerSize = new Size(HeaderComponent.Width, HeaderComponent.Height);
		// Skips size events where the header has no height yet, so the limit is never set to the
		// whole view height.
		if (headerSize.Height <= 0)
		{
			return;
		}

		// Example: a view height of 600 and a header height of 120 give 480, moving the view down
		// until only the header shows. Every header resize therefore resets the view to closed.
		TranslationY = MaxTranslationY = Height - headerSize.Height;
		OrderSwipeToDismissBehavior.MaxTranslation = MaxTranslationY;
		HeaderSize = headerSize;
	}

	private void AndroidSwipeDownGestureRecognizerOnSwiped(object sender, SwipedEventArgs args)
	{
		CloseComponent();
	}

	private void AndroidSwipeUpGestureRecognizerOnSwiped(object sender, SwipedEventArgs args)
	{
		ShowComponent();
	}

	private void ShowComponent()
	{
		var animation = new Animation();
		// Starts from the current offset, so a partly dragged view carries on from where it is,
		// with 16 ms between frames.
		animation.Add(0, 1, new Animation(v => TranslationY = v, TranslationY, 0));
		animation.Commit(this, AnimateComponentName, 16, OrderSwipeToDismissBehavior.DefaultAnimationDuration, Easing.CubicOut);
	}

	private void CloseComponent()
	{
		var animation = new Animation();
		// Mirrors ShowComponent, but ends at MaxTranslationY and eases in rather than out.
		animation.Add(0, 1, new Animation(v => TranslationY = v, TranslationY, MaxTranslationY));
		animation.Commit(this, AnimateComponentName, 16, OrderSwipeToDismissBehavior.DefaultAnimationDuration, Easing.CubicIn);
	}
}
