/*
 * Popup page bases that let the user drag a popup off screen on iOS and close it once the drag
 * passes a threshold. One move animation object animates the popup in and out and also defines
 * which side the swipe works from, so setting SwipeToDismissPopupSide changes the entry and exit
 * positions together. The pan gesture recogniser exists only on iOS and is attached to Content
 * while the page is shown with swipe enabled. During a drag the content follows the finger in the
 * dismiss direction and the background fades. On release the popup either closes through its view
 * model or animates back.
 */
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Maui.Implementations;
using NORRATEC.Mvvm.Maui.Enums;
using Mopups.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace NORRATEC.Mvvm.Maui.BaseObjects;

public abstract class SwipeToDismissNorratecPopupPageBase<TViewModel, T> : NorratecPopupPageBase<TViewModel, T>
    where TViewModel : class, INorratecCommonPopupViewModel
{
    /// <summary>
    /// Null on platforms other than iOS. Each use of it is behind an iOS check.
    /// </summary>
    private readonly PanGestureRecognizer? _swipeToDismissPanGestureRecognizer;
    private readonly CustomMoveAnimation _customMoveAnimation;
    private bool _isSwipeToDismissEnabled;
    /// <summary>
    /// The percentage of the content's height or width the drag must reach to close the popup.
    /// Below it the popup returns.
    /// </summary>
    public uint PercentageToDismiss { get; set; } = 20;

    /// <summary>
    /// The current drag distance as a percentage of the content size in the dismiss direction. It
    /// is zero when the drag goes the other way.
    /// </summary>
    public double SwipePercentage { get; private set; }

    /// <summary>
    /// Read from the animation's PositionOut. Any position outside the four sides throws when read.
    /// </summary>
    public SwipeToDismissPopupSide SwipeToDismissPopupSide
    {
        get => GetSwipeToDismissPopupSide();
        set => SetSwipeToDismissPopupSide(value);
    }

    public uint DurationIn
    {
        get => _customMoveAnimation.DurationIn;
        set => _customMoveAnimation.DurationIn = value;
    }

    public uint DurationOut
    {
        get => _customMoveAnimation.DurationOut;
        set => _customMoveAnimation.DurationOut = value;
    }

    public Easing EasingIn
    {
        get => _customMoveAnimation.EasingIn;
        set => _customMoveAnimation.EasingIn = value;
    }

    public Easing EasingOut
    {
        get => _customMoveAnimation.EasingOut;
        set => _customMoveAnimation.EasingOut = value;
    }

    public bool IsSwipeToDismissEnabled
    {
        get => _isSwipeToDismissEnabled;
        set
        {
            // Equal values return early, so no notification is raised and the gesture setup is not
            // touched.
            if (value == _isSwipeToDismissEnabled)
            {
                return;
            }

            _isSwipeToDismissEnabled = value;
            OnPropertyChanged();
            OnIsSwipeToDismissEnabledChanged(value);
        }
    }

    protected SwipeToDismissNorratecPopupPageBase(TViewModel viewModel) : base(viewModel)
    {
        // Set through the field so the setter's side effects do not run during construction,
        // before the recogniser below exists.
        _isSwipeToDismissEnabled = true;

        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            _swipeToDismissPanGestureRecognizer = new PanGestureRecognizer { TouchPoints = 1 };
            _swipeToDismissPanGestureRecognizer.PanUpdated += OnSwipeToDismissPanGestureRecognizerPanUpdated;
        }
        // The same object becomes the page's Animation, so it drives showing and hiding and also
        // backs the duration, easing and side properties above.
        _customMoveAnimation = new CustomMoveAnimation { EasingIn = Easing.CubicOut, EasingOut = Easing.CubicInOut };
        Animation = _customMoveAnimation;
    }

    protected override void OnAppearing()
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS && IsSwipeToDismissEnabled)
        {
            // Paired with the removal in OnDisappearing.
            Content.GestureRecognizers.Add(_swipeToDismissPanGestureRecognizer);
        }

        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            Content.GestureRecognizers.Remove(_swipeToDismissPanGestureRecognizer);
        }

        base.OnDisappearing();
    }

    private void OnIsSwipeToDismissEnabledChanged(bool isSwipeToDismissEnabled)
    {
        if (DeviceInfo.Platform != DevicePlatform.iOS)
        {
            return;
        }

        if (isSwipeToDismissEnabled)
        {
            // The Contains check avoids adding a second copy when the recogniser is already
            // attached.
            if (!Content.GestureRecognizers.Contains(_swipeToDismissPanGestureRecognizer))
            {
                Content.GestureRecognizers.Add(_swipeToDismissPanGestureRecognizer);
            }
        }
        else
        {
            Content.GestureRecognizers.Remove(_swipeToDismissPanGestureRecognizer);
        }
    }

    private async void OnSwipeToDismissPanGestureRecognizerPanUpdated(object? sender, PanUpdatedEventArgs args)
    {
        switch (args.StatusType)
        {
            case GestureStatus.Running:
                switch (SwipeToDismissPopupSide)
                {
                    case SwipeToDismissPopupSide.FromBottom:
                        // For a bottom popup only a downward drag counts. For example, TotalY 150
                        // on content 600 tall gives 25%, which passes the default threshold of 20.
                        if (args.TotalY > 0)
                        {
                            SwipePercentage = (args.TotalY / Content.Height) * 100;
                            Content.TranslationY = args.TotalY;
                        }
                        else 
                        {
                            SwipePercentage = 0;
                            Content.TranslationY = 0;
                        }
                        break;
                    case SwipeToDismissPopupSide.FromTop:
                        
                        // For a top popup only an upward (negative) drag counts, and the
                        // percentage is kept positive.
                        if (args.TotalY < 0)
                        {
                            SwipePercentage = Math.Abs((args.TotalY / Content.Height) * 100);
                            Content.TranslationY = args.TotalY;
                        }
                        else 
                        {
                            SwipePercentage = 0;
                            Content.TranslationY = 0;
                        }
                        break;
                    case SwipeToDismissPopupSide.FromLeft:
                        // For a left popup only a leftward (negative X) drag counts.
                        if (args.TotalX < 0)
                        {
                            SwipePercentage = Math.Abs((args.TotalX / Content.Width) * 100);
                            Content.TranslationX = args.TotalX;
                        }
                        else 
                        {
                            SwipePercentage = 0;
                            Content.TranslationX = 0;
                        }
                        break;
                    case SwipeToDismissPopupSide.FromRight:
                        // For a right popup only a rightward drag counts.
                        if (args.TotalX > 0)
                        {
                            SwipePercentage = (args.TotalX / Content.Width) * 100;
                            Content.TranslationX = args.TotalX;
                        }
                        else 
                        {
                            SwipePercentage = 0;
                            Content.TranslationX = 0;
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(SwipeToDismissPopupSide),
                            $"{SwipeToDismissPopupSide} is not supported.");
                }

                // The background alpha shrinks in proportion to the drag. At 25%, an original
                // alpha of 0.8 becomes 0.6.
                BackgroundColor = new Color(_customMoveAnimation.OriginalPopupBackgroundColor.Red,
                    _customMoveAnimation.OriginalPopupBackgroundColor.Green,
                    _customMoveAnimation.OriginalPopupBackgroundColor.Blue,
                    (float) (_customMoveAnimation.OriginalPopupBackgroundColor.Alpha * (1 - (SwipePercentage / 100))));
                break;
            case GestureStatus.Completed:
            // Canceled is treated like Completed, so an interrupted drag is also judged against
            // the threshold.
            case GestureStatus.Canceled:
                if (SwipePercentage < PercentageToDismiss)
                {
                    // Below the threshold, the appearing animation runs again on Content to bring
                    // the popup back.
                    await _customMoveAnimation.Appearing(Content, this);
                    break;
                }

                ClosePopup();
                break;
        }
    }

    private void ClosePopup()
    {
        // The non-generic popup interface is checked first, so a view model that implements both
        // closes without a result. The generic interface closes with default(T).
        switch (ViewModel)
        {
            case INorratecPopupViewModel viewModel:
                viewModel.ClosePopup();
                break;
            case INorratecPopupViewModel<T> viewModel:
                viewModel.ClosePopup(default);
                break;
            default:
                throw new ArgumentNullException(nameof(ViewModel), "ViewModel should implement INorratecPopupViewModel interface");
        }
    }

    private SwipeToDismissPopupSide GetSwipeToDismissPopupSide()
    {
        return _customMoveAnimation.PositionOut switch
        {
            MoveAnimationOptions.Left => SwipeToDismissPopupSide.FromLeft,
            MoveAnimationOptions.Right => SwipeToDismissPopupSide.FromRight,
            MoveAnimationOptions.Top => SwipeToDismissPopupSide.FromTop,
            MoveAnimationOptions.Bottom => SwipeToDismissPopupSide.FromBottom,
            _ => throw new ArgumentOutOfRangeException(nameof(_customMoveAnimation.PositionOut),
                $"{_customMoveAnimation.PositionOut} is not supported.")
        };
    }

    private void SetSwipeToDismissPopupSide(SwipeToDismissPopupSide swipeToDismissPopupSide)
    {
        // The entry and exit positions are always set to the same side, which keeps the getter's
        // mapping from PositionOut in line with the swipe direction.
        switch (swipeToDismissPopupSide)
        {
            case SwipeToDismissPopupSide.FromBottom:
                _customMoveAnimation.PositionIn = MoveAnimationOptions.Bottom;
                _customMoveAnimation.PositionOut = MoveAnimationOptions.Bottom;
                break;
            case SwipeToDismissPopupSide.FromTop:
                _customMoveAnimation.PositionIn = MoveAnimationOptions.Top;
                _customMoveAnimation.PositionOut = MoveAnimationOptions.Top;
                break;
            case SwipeToDismissPopupSide.FromLeft:
                _customMoveAnimation.PositionIn = MoveAnimationOptions.Left;
                _customMoveAnimation.PositionOut = MoveAnimationOptions.Left;
                break;
            case SwipeToDismissPopupSide.FromRight:
                _customMoveAnimation.PositionIn = MoveAnimationOptions.Right;
                _customMoveAnimation.PositionOut = MoveAnimationOptions.Right;
                break;
            default:
                throw new ArgumentOutOfRangeException($"{nameof(swipeToDismissPopupSide)}", $"{swipeToDismissPopupSide} is not supported.");
        }
    }
}

/// <summary>
/// Variant for popups without a result. The close callback passes null to OnPopupViewModelClose.
/// </summary>
public abstract class SwipeToDismissNorratecPopupPage<TViewModel> : SwipeToDismissNorratecPopupPageBase<TViewModel, object?> 
    where TViewModel : NorratecPopupViewModelBase
{
    protected SwipeToDismissNorratecPopupPage(TViewModel viewModel) : base(viewModel)
    {
    }

    protected override void SetClosePopup()
    {
        ViewModel.ClosePopup = () => OnPopupViewModelClose(null);
    }
}

public abstract class SwipeToDismissNorratecPopupPage<TViewModel, T> : SwipeToDismissNorratecPopupPageBase<TViewModel, T> 
    where TViewModel : NorratecPopupViewModelBase<T>
{
    protected SwipeToDismissNorratecPopupPage(TViewModel viewModel) : base(viewModel)
    {
    }

    protected override void SetClosePopup()
    {
        // The view model's close callback is bound directly to OnPopupViewModelClose, so its
        // result is passed on.
        ViewModel.ClosePopup = OnPopupViewModelClose;
    }
}
