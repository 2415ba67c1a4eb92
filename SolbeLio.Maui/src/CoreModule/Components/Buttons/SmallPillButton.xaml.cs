/*
 * Defines a pill-shaped button view with bindable text, command, command parameter, outline flag
 * and loading flag, all bound one-way by default. Changing IsLoading starts a 200 ms two-phase
 * cross-fade between TextLabel and ContentButtonLoaderContainer. The visible element fades out
 * over the first half, the two swap visibility at the midpoint, and the other element fades in
 * over the second half. Each animation built this way is added to a shared composite disposable,
 * which Dispose releases once.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System;
using System.Reactive.Disposables;
using System.Windows.Input;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class SmallPillButton : ContentView, IDisposable
{
    /// <summary>
    /// Set on the first Dispose call, so later calls return early and the composite is not disposed
    /// twice.
    /// </summary>
    private bool _isDisposed;
    /// <summary>
    /// Holds each loading animation built by OnIsLoadingPropertyChanged; it is created in the
    /// constructor and released only through Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    public static readonly BindableProperty IsOutlinedProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, bool>(
        nameof(IsOutlined),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay);

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public bool IsOutlined
    {
        get => (bool)GetValue(IsOutlinedProperty);
        set => SetValue(IsOutlinedProperty, value);
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public SmallPillButton()
    {
        InitializeComponent();

        _disposable = new CompositeDisposable();
    }

    /// <summary>
    /// Defaults to an empty string rather than null, even though the property type allows null.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, string?>(
        nameof(Text),
        defaultValue: string.Empty,
        defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, ICommand?>(
        nameof(Command),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, object?>(
        nameof(CommandParameter),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);
    /// <summary>
    /// Unlike the other properties, this one registers a change callback: Item1 of the tuple is the
    /// view, and Item3 is handed to OnIsLoadingPropertyChanged as the loading flag.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, bool>(
        propertyExpression: view => view.IsLoading,
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) => tuple.Item1.OnIsLoadingPropertyChanged(tuple.Item3));

    /// <summary>
    /// Commits a parent animation of 200 ms at a 16 ms frame rate, so each child covers about 100
    /// ms. Both children start from the current opacity, so toggling during a fade continues from
    /// the present value instead of jumping.
    /// </summary>
    private void OnIsLoadingPropertyChanged(bool isButtonLoading)
    {
        Animation containerAnimation;

        // Loading branch: the text fades out, then the loader fades in.
        if (isButtonLoading)
        {
            containerAnimation = new Animation();

            containerAnimation.Add(
                beginAt: 0.0,
                finishAt: 0.5,
                animation: new Animation(
                    callback: v => TextLabel.Opacity = v,
                    start: TextLabel.Opacity,
                    end: 0.0,
                    finished: () =>
                    {
                        // Runs once the text reaches zero opacity at the midpoint, so the loader
                        // becomes visible just as its own fade-in phase begins.
                        ContentButtonLoaderContainer.IsVisible = true;
                        TextLabel.IsVisible = false;
                    }
                ));

            containerAnimation.Add(
                beginAt: 0.5,
                finishAt: 1.0,
                animation: new Animation(
                    callback: v => ContentButtonLoaderContainer.Opacity = v,
                    start: ContentButtonLoaderContainer.Opacity,
                    end: 1.0
                ));

            // Reusing the name "ButtonLoadingAnimation" on the same owner lets a new commit
            // replace an animation still running from an earlier toggle. DisposeWith ties the
            // animation to _disposable, and Commit is called on its result.
            containerAnimation.DisposeWith(_disposable).Commit(
                    owner: this,
                    name: "ButtonLoadingAnimation",
                    rate: 16,
                    length: 200);

            return;
        }

        // Not-loading branch mirrors the one above: the loader fades out, then the text fades back
        // in.
        containerAnimation = new Animation();

        containerAnimation.Add(
                beginAt: 0.0,
                finishAt: 0.5,
                animation: new Animation(
                    callback: v => ContentButtonLoaderContainer.Opacity = v,
                    start: ContentButtonLoaderContainer.Opacity,
                    end: 0.0,
                    finished: () =>
                    {
                        // The text becomes visible again only after the loader has fully faded, at
                        // the midpoint.
                        TextLabel.IsVisible = true;
                        ContentButtonLoaderContainer.IsVisible = false;
                    }
                ));

        containerAnimation.Add(
                beginAt: 0.5,
                finishAt: 1.0,
                animation: new Animation(
                    callback: v => TextLabel.Opacity = v,
                    start: TextLabel.Opacity,
                    end: 1.0
                ));

        containerAnimation.DisposeWith(_disposable).Commit(
                    owner: this,
                    name: "ButtonLoadingAnimation",
                    rate: 16,
                    length: 200);
    }

    /// <summary>
    /// Only the disposing path releases the composite, but the flag is set either way, so repeated
    /// calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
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

    /// <summary>
    /// Always passes true, so this call releases every animation gathered in _disposable.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
