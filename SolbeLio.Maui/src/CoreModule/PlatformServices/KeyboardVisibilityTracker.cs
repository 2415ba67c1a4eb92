/*
 * Watches a popup page's Appearing and Disappearing events and, while the page is shown, attaches
 * a window-insets listener to its native Android content view, so keyboard show and hide changes
 * reach the page's IKeyboardVisibility callbacks. The factory passes one object as both the
 * tracked page and the reacting page. Appearing replaces any existing listener with a new one.
 * Disappearing and Dispose drop it. Dispose also unhooks the page events, and later calls do
 * nothing.
 */
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using ReactiveUI;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Maui.Listeners;
using AndroidX.Core.View;
using Mopups.Pages;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Primitives;

namespace SolbeLio.Maui.CoreModule.PlatformServices;

public sealed class KeyboardVisibilityTracker : IDisposable
{
    private readonly NorratecPopupPageBase _pageToTrack;
    private readonly IKeyboardVisibility _pageToReact;
    private bool _isDisposed;
    private IDisposable? _insetsListenerDisposable;
    
    /// <summary>
    /// The generic constraint makes one object both the page and the keyboard reactor, so both
    /// fields reference the same instance.
    /// </summary>
    public static KeyboardVisibilityTracker GetTrackerForPage<TPopupPage>(TPopupPage pageToTrack)
        where TPopupPage : NorratecPopupPageBase, IKeyboardVisibility, IDisposable
    {
        return new KeyboardVisibilityTracker(pageToTrack, pageToTrack);
    }

    private KeyboardVisibilityTracker(NorratecPopupPageBase pageToTrack, IKeyboardVisibility pageToReact)
    {
        _pageToTrack = pageToTrack;
        _pageToReact = pageToReact;
        _pageToTrack.Appearing += OnPageToTrackOnAppearing;
        _pageToTrack.Disappearing += OnPageToTrackOnDisappearing;
    }

    private void Dispose(bool disposing)
    {
        // Repeat calls return here, so the page events are unhooked at most once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _pageToTrack.Appearing -= OnPageToTrackOnAppearing;
            _pageToTrack.Disappearing -= OnPageToTrackOnDisappearing;
            
            PlatformDispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }

    private void OnPageToTrackOnDisappearing(object? sender, EventArgs e)
    {
        PlatformDispose();
    }

    private void OnPageToTrackOnAppearing(object? sender, EventArgs e)
    {
        // With no handler yet, or one of another type, no listener is attached and keyboard
        // changes go unreported for this appearance.
        if (_pageToTrack.Handler is not PopupPageHandler handler)
        {
            return;
        }
        
        var contentViewGroup = handler.PlatformView;

        // Disposing the previous listener first keeps repeated Appearing events from leaving an
        // earlier one alive.
        _insetsListenerDisposable?.Dispose();
        var insetsListener = new KeyboardInsetsListener(OnKeyboardInsetsChanged);
        _insetsListenerDisposable = insetsListener;
        
        // AndroidX keeps a single insets listener per view, so this replaces any listener already
        // set on the content view.
        ViewCompat.SetOnApplyWindowInsetsListener(contentViewGroup, insetsListener);
    }

    private void OnKeyboardInsetsChanged(bool visible, double keyboardHeight)
    {
        if (visible)
        {
            // The reported height is passed through only when visible; on hide it is ignored.
            _pageToReact.OnKeyboardAppear(keyboardHeight);
        }
        else
        {
            _pageToReact.OnKeyboardDisappear();
        }
    }
    
    /// <summary>
    /// Shared by Disappearing and Dispose; nulling the field makes a second call a no-op.
    /// </summary>
    private void PlatformDispose()
    {
        _insetsListenerDisposable?.Dispose();
        _insetsListenerDisposable = null;
    }
}
