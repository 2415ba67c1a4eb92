/*
 * The open and close durations follow the content's share of the page height. If the content
 * already has a height on appearing, the duration is set at once. Otherwise, a SizeChanged handler
 * sets it when a positive height arrives, and it stays attached until OnDisappearing removes it.
 * Safe areas are applied as the appearing animation begins.
 */
using NORRATEC.Mvvm.Maui.BaseObjects;
using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Maui.Extensions;
using Mopups.Pages;
using SolbeLio.Maui.CoreModule.Services;
using SolbeLio.CoreModule.Interfaces;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

/// <summary>
/// Swipe-to-dismiss popup base with the same safe-area and keyboard handling as SolbeLioPopupBase.
/// Duration comes from content height against page height.
/// </summary>
public abstract class SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput>
    : SwipeToDismissNorratecPopupPageBase<TViewModel, TOutput>, IKeyboardVisibility, IDisposable
    where TViewModel : class, INorratecCommonPopupViewModel
{
    private readonly PopupLayoutManager<SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput>> _layoutManager;
    protected readonly Thickness _safeArea;
    private bool _isDisposed;

    protected virtual View TopElementToApplySafeArea { get; }
    protected virtual View? BottomElementToApplySafeArea { get; }
    protected virtual VisualElement? OverlappingElement { get; }
    protected virtual View? OverlappableContainer { get; }

    protected SolbeLioSwipeToDismissPopupBase(TViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel)
    {
        EasingIn = Easing.CubicIn;
        EasingOut = Easing.SinIn;

        _safeArea = deviceSpecificService.GetSafeAreaInsets().ToThickness();

        // The lambdas defer reading the subclass overrides until the layout manager needs them,
        // rather than during this constructor.
        _layoutManager = new PopupLayoutManager<SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput>>(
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

    protected override void OnAppearing()
    {
        // Null content gets neither a duration nor a handler, so the base defaults apply.
        if (Content != null)
        {
            if (Content.Height > 0)
            {
                DurationIn = DurationOut = GetPopupDuration(Content.Height);
            }
            else
                Content.SizeChanged += ContentOnSizeChanged;
        }

        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Removing a handler that was never added is a no-op, so this runs whether or not
        // OnAppearing subscribed.
        Content.SizeChanged -= ContentOnSizeChanged;
    }

    private void ContentOnSizeChanged(object? sender, EventArgs e)
    {
        // The handler is not removed after the first positive height, so later resizes recompute
        // the duration too.
        if (Content.Height > 0)
        {
            DurationIn = DurationOut = GetPopupDuration(Content.Height);
        }
    }

    private uint GetPopupDuration(double popupContentHeight)
    {
        var heightRatio = popupContentHeight / Height;
        const uint longDuration = 400;
        const uint middleDuration = 330;
        const uint shortDuration = 200;
        // For example, content 300 high in a page 800 high gives 0.375, which is above 0.25, so
        // 330 ms. A ratio above 0.65 gives 400 ms, and 0.25 or below gives 200 ms.
        return heightRatio switch
        {
            > 0.65 => longDuration,
            > 0.25 => middleDuration,
            _ => shortDuration
        };
    }

    protected override void OnAppearingAnimationBegin()
    {
        base.OnAppearingAnimationBegin();
        _layoutManager.ApplySafeAreas();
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
