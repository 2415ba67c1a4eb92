/*
 * Bottom-sheet popup base. The content slides in and out from the bottom with a background
 * animation. A layout manager applies device safe-area insets and keyboard offsets to the elements
 * that subclasses expose. The slide duration is reset from the content height against the main
 * page height whenever an appearing or disappearing animation begins, unless AnimationDuration is
 * set. On size allocation, the duration is scaled by the content's current offset. Keyboard
 * callbacks are forwarded straight to the layout manager, which is disposed at most once.
 */
using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Maui.Extensions;
using Mopups.Animations;
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Maui.CoreModule.Services;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public abstract class SolbeLioPopupBase<TViewModel, T> : NorratecPopupPageBase<TViewModel, T>,
    IKeyboardVisibility
    where TViewModel : ViewModelBase, INorratecCommonPopupViewModel
{
    private readonly MoveAnimation _animation;
    private readonly PopupLayoutManager<SolbeLioPopupBase<TViewModel, T>> _layoutManager;
    protected readonly IDeviceSpecificService _deviceSpecificService;
    protected readonly Thickness _safeArea;
    private bool _isDisposed;
    /// <summary>
    /// Zero means the duration is chosen from the content height. Any other value is used as is for
    /// both directions.
    /// </summary>
    public uint AnimationDuration { get; set; }

    protected virtual View TopElementToApplySafeArea { get; }
    protected virtual View? BottomElementToApplySafeArea { get; }
    protected virtual VisualElement? OverlappingElement { get; }
    protected virtual View? OverlappableContainer { get; }

    protected SolbeLioPopupBase(TViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel)
    {
        BackgroundColor = Colors.Transparent;
        _deviceSpecificService = deviceSpecificService;

        _animation = new MoveAnimation
        {
            DurationIn = 300,
            DurationOut = 300,
            EasingIn = Easing.CubicOut,
            EasingOut = Easing.CubicOut,
            HasBackgroundAnimation = true,
            PositionIn = MoveAnimationOptions.Bottom,
            PositionOut = MoveAnimationOptions.Bottom
        };

        Animation = _animation;

        _safeArea = _deviceSpecificService.GetSafeAreaInsets().ToThickness();

        // The elements are passed as lambdas so the layout manager reads the subclass overrides
        // when it needs them, not once during this base constructor, before subclass fields are
        // set.
        _layoutManager = new PopupLayoutManager<SolbeLioPopupBase<TViewModel, T>>(
            this,
            () => TopElementToApplySafeArea,
            () => BottomElementToApplySafeArea,
            () => OverlappingElement,
            () => OverlappableContainer,
            _safeArea);
    }

    public void OnKeyboardAppear(double keyboardHeight)
    {
        _layoutManager.OnKeyboardAppear(keyboardHeight);
    }

    public void OnKeyboardDisappear()
    {
        _layoutManager.OnKeyboardDisappear();
    }

    protected override void OnAppearingAnimationBegin()
    {
        // The duration is updated before the base call so that the animation starting there uses
        // it. Safe areas are applied afterwards.
        UpdateAnimationDuration();
        base.OnAppearingAnimationBegin();
        _layoutManager.ApplySafeAreas();
    }

    protected override void OnDisappearingAnimationBegin()
    {
        UpdateAnimationDuration();
        base.OnDisappearingAnimationBegin();
    }
    
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Sizes that are not yet positive occur before layout and are skipped.
        if (width <= 0 || height <= 0) return;
        var duration = GetAnimationDuration();
        _animation.DurationIn = duration;
        _animation.DurationOut = duration;
    }

    private uint GetAnimationDuration()
    {
        var track = Content.TranslationY;

        // The distance the content travels when sliding from PositionIn.
        var maxTrack =
            Content.GetContentSize(this, _animation.PositionIn);

        var duration = _animation.DurationIn;

        // Scales the current duration by how far the content sits from rest. For example,
        // TranslationY 150, a track of 600 and DurationIn 300 give 150 / 600 * 300 = 75 ms.
        var animateDuration = Math.Abs(Math.Abs(track)) / maxTrack * duration;

        return (uint)animateDuration;
    }

    private void UpdateAnimationDuration()
    {
        uint duration;
        if (AnimationDuration == 0)
        {
            const uint longDuration = 400;
            const uint middleDuration = 330;
            const uint shortDuration = 200;

            // Requires Application.Current and its MainPage to be set. The null-forgiving
            // operators throw otherwise.
            double heightRatio = ((Content.Height / Application.Current!.MainPage!.Height));

            // For example, content 500 high in a main page 1000 high gives a ratio of 0.5, which
            // selects 330 ms. A ratio above 0.6 gives 400 ms, and 0.4 or below gives 200 ms.
            duration = heightRatio switch
            {
                > 0.6 => longDuration,
                > 0.4 => middleDuration,
                _ => shortDuration
            };
        }
        else
        {
            duration = AnimationDuration;
        }

        _animation.DurationIn = duration;
        _animation.DurationOut = duration;
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // The flag disposes the layout manager only once, even if Dispose runs again. The base
            // is still called every time.
            _isDisposed = true;
            if (disposing)
            {
                _layoutManager.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}
