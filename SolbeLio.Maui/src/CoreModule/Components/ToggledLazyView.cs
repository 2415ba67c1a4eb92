/*
 * Shows one of two lazily loaded views stacked in a single grid and cross-fades between them as
 * IsToggled changes. A binding-context change loads and shows the view matching IsToggled without
 * animation, then marks the control initialized. Later toggles run fire-and-forget switches that
 * load the target view on first use and animate the fade.
 */
using System.Reactive.Disposables;
using CommunityToolkit.Maui.Views;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;

namespace SolbeLio.Maui.CoreModule.Components;

public class ToggledLazyView<TView, TToggledView> : ContentView, IDisposable
    where TView : View, new()
    where TToggledView : View, new()
{
    #region Static fields

    /// <summary>
    /// Property changes are handled fire-and-forget, passing tuple.Item3 to the control in
    /// tuple.Item1 as the requested toggle state.
    /// </summary>
    public static readonly BindableProperty IsToggledProperty = BindablePropertyExtensions.CreateBindableProperty<
        ToggledLazyView<TView, TToggledView>, bool>(
        nameof(IsToggled),
        false, BindingMode.OneWay,
        propertyChanged: tuple =>
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() => tuple.Item1.OnIsToggledChangedAsync(tuple.Item3)));

    #endregion

    #region Instance fields

    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;
    private LazyView<TView> _lazyView;
    private LazyView<TToggledView> _lazyToggledView;
    private bool _isInitialized;

    #endregion

    #region Instance properties

    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }

    /// <summary>
    /// Total cross-fade duration in milliseconds given to Commit; at the default 100, the fade-out
    /// takes about 50 and the fade-in about 50.
    /// </summary>
    public uint ToggleAnimationLength { get; set; } = 100;

    #endregion

    public ToggledLazyView()
    {
        _disposable = new CompositeDisposable();
        // Both views start hidden and transparent, so nothing shows until initialization picks
        // one.
        _lazyView = new LazyView<TView> { IsVisible = false, Opacity = 0 };
        _lazyToggledView = new LazyView<TToggledView> { IsVisible = false, Opacity = 0 };

        // With no rows or columns defined, both children share one cell and overlap.
        var grid = new Grid();
        grid.Children.Add(_lazyView);
        grid.Children.Add(_lazyToggledView);

        Content = grid;
    }

    #region Events

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Each binding-context change reruns initialization, which calls LoadViewAsync again on
        // the view being shown.
        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() => InitializeViewAsync(IsToggled));
    }

    private async Task InitializeViewAsync(bool isToggled)
    {
        if (isToggled)
        {
            await SetView(_lazyToggledView, _lazyView);
        }
        else
        {
            await SetView(_lazyView, _lazyToggledView);
        }

        _isInitialized = true;

        // IsToggled may change while the load is awaited; any difference from the captured value
        // is then animated to.
        if (IsToggled != isToggled)
        {
            await OnIsToggledChangedAsync(IsToggled);
        }
    }

    private async Task OnIsToggledChangedAsync(bool isToggled)
    {
        if (isToggled)
        {
            await SwitchViewAsync(_lazyToggledView, _lazyView);
        }
        else
        {
            await SwitchViewAsync(_lazyView, _lazyToggledView);
        }
    }

    #endregion

    #region Helpers

    private async Task SwitchViewAsync(LazyView viewToShow, VisualElement viewToHide)
    {
        // Toggles before the first initialization finishes are applied once it completes.
        if (!_isInitialized)
        {
            return;
        }

        // Loading happens only on first display; later toggles reuse the loaded content.
        if (!viewToShow.HasLazyViewLoaded)
        {
            await viewToShow.LoadViewAsync();
        }

        // Fade-out runs over the first half and swaps visibility when it finishes; fade-in runs
        // over the second half. Each starts from the view's current opacity.
        new Animation()
            .WithConcurrent(
                new Animation(v => viewToHide.Opacity = v, viewToHide.Opacity, 0, null,
                    () =>
                    {
                        viewToShow.IsVisible = true;
                        viewToHide.IsVisible = false;
                    }), 0, 0.5)
            .WithConcurrent(new Animation(v => viewToShow.Opacity = v, viewToShow.Opacity, 1), 0.5, 1)
            .DisposeWith(_disposable)
            .Commit(this, "ToggleVieAnimation", 16, ToggleAnimationLength);
    }

    /// <summary>
    /// Loads unconditionally and shows the view at full opacity at once, with no animation.
    /// </summary>
    static async Task SetView(LazyView view, VisualElement viewToHide)
    {
        await view.LoadViewAsync();
        view.IsVisible = true;
        view.Opacity = 1;

        viewToHide.IsVisible = false;
        viewToHide.Opacity = 0;
    }

    #endregion

    #region IDisposable

    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        // Registered animations are disposed and both view references cleared; repeat calls return
        // at the guard.
        if (disposing)
        {
            _disposable.Dispose();
            _lazyToggledView = default;
            _lazyView = default;
        }

        _isDisposed = true;
    }

    // ReSharper disable once GCSuppressFinalizeForTypeWithoutDestructor
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
