// Stand-in for Mopups: a page shown above the app's pages by the popup navigation.
using System.Windows.Input;
using Mopups.Animations.Base;
using Mopups.Services;

namespace Mopups.Pages;

/// <summary>
/// Pushed and removed through MopupService.Instance, which calls the animation hooks in this order:
/// OnAppearingAnimationBegin(Async), the Animation's Appearing, OnAppearingAnimationEnd(Async) when
/// shown; OnDisappearingAnimationBegin, the Animation's Disappearing, OnDisappearingAnimationEndAsync
/// when removed. The Animation runs only when the push asked for animation.
/// </summary>
public class PopupPage : ContentPage
{
    public static readonly BindableProperty AnimationProperty =
        BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

    public static readonly BindableProperty HasSystemPaddingProperty =
        BindableProperty.Create(nameof(HasSystemPadding), typeof(bool), typeof(PopupPage), true);

    public static readonly BindableProperty HasKeyboardOffsetProperty =
        BindableProperty.Create(nameof(HasKeyboardOffset), typeof(bool), typeof(PopupPage), true);

    public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
        BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

    public static readonly BindableProperty BackgroundInputTransparentProperty =
        BindableProperty.Create(nameof(BackgroundInputTransparent), typeof(bool), typeof(PopupPage), false);

    public static readonly BindableProperty BackgroundClickedCommandProperty =
        BindableProperty.Create(nameof(BackgroundClickedCommand), typeof(ICommand), typeof(PopupPage));

    private bool _isAnimationPrepared;

    public IPopupAnimation? Animation
    {
        get => (IPopupAnimation?)GetValue(AnimationProperty);
        set => SetValue(AnimationProperty, value);
    }

    /// <summary>
    /// Whether the content is kept clear of the system bars; this host has none, so nothing is
    /// padded either way.
    /// </summary>
    public bool HasSystemPadding
    {
        get => (bool)GetValue(HasSystemPaddingProperty);
        set => SetValue(HasSystemPaddingProperty, value);
    }

    /// <summary>
    /// Whether the content moves up by KeyboardOffset while the keyboard is open.
    /// </summary>
    public bool HasKeyboardOffset
    {
        get => (bool)GetValue(HasKeyboardOffsetProperty);
        set => SetValue(HasKeyboardOffsetProperty, value);
    }

    /// <summary>
    /// The height the open keyboard covers; there is no keyboard on this host, so it stays 0.
    /// </summary>
    public double KeyboardOffset { get; private set; }

    public bool CloseWhenBackgroundIsClicked
    {
        get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
        set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
    }

    /// <summary>
    /// Whether a tap outside the content passes through to the page below instead of reaching
    /// this popup's background.
    /// </summary>
    public bool BackgroundInputTransparent
    {
        get => (bool)GetValue(BackgroundInputTransparentProperty);
        set => SetValue(BackgroundInputTransparentProperty, value);
    }

    public ICommand? BackgroundClickedCommand
    {
        get => (ICommand?)GetValue(BackgroundClickedCommandProperty);
        set => SetValue(BackgroundClickedCommandProperty, value);
    }

    /// <summary>
    /// A tap on the background outside the content (the phone stand-in sends it): runs
    /// BackgroundClickedCommand, then removes the popup when OnBackgroundClicked says so.
    /// </summary>
    public async Task SendBackgroundClickAsync()
    {
        if (BackgroundClickedCommand?.CanExecute(null) is true)
        {
            BackgroundClickedCommand.Execute(null);
        }

        if (OnBackgroundClicked())
        {
            await MopupService.Instance.RemovePageAsync(this);
        }
    }

    /// <summary>
    /// Whether a background tap closes the popup; by default CloseWhenBackgroundIsClicked.
    /// </summary>
    protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

    protected virtual void OnAppearingAnimationBegin()
    {
    }

    protected virtual Task OnAppearingAnimationBeginAsync() => Task.CompletedTask;

    protected virtual void OnAppearingAnimationEnd()
    {
    }

    protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;

    protected virtual void OnDisappearingAnimationBegin()
    {
    }

    protected virtual Task OnDisappearingAnimationEndAsync() => Task.CompletedTask;

    internal async Task AppearAsync(bool animate)
    {
        var animation = Animation;
        _isAnimationPrepared = animate && animation is not null && Content is not null;
        if (_isAnimationPrepared)
        {
            animation!.Preparing(Content!, this);
        }

        OnAppearingAnimationBegin();
        await OnAppearingAnimationBeginAsync();

        if (_isAnimationPrepared)
        {
            await animation!.Appearing(Content!, this);
        }

        OnAppearingAnimationEnd();
        await OnAppearingAnimationEndAsync();
    }

    /// <summary>
    /// Animates out only a popup whose showing was animated, so the animation undoes what it set up.
    /// </summary>
    internal async Task DisappearAsync(bool animate)
    {
        OnDisappearingAnimationBegin();

        if (animate && _isAnimationPrepared && Animation is not null && Content is not null)
        {
            await Animation.Disappearing(Content, this);
        }

        await OnDisappearingAnimationEndAsync();
    }

    internal void DisposeAnimation()
    {
        if (_isAnimationPrepared && Animation is not null && Content is not null)
        {
            Animation.Disposing(Content, this);
        }

        _isAnimationPrepared = false;
    }
}
