using NORRATEC.Mvvm.Interfaces.Enums;
using Microsoft.Maui.Graphics;
using Mopups.Interfaces;
using Mopups.Pages;
using System;
using System.Diagnostics;
using System.Linq;
using MemoryToolkit.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Mopups.Services;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

// ReSharper disable once RedundantExtendsListEntry

/// <inheritdoc cref="PopupPage" />
public abstract class NorratecPopupPageBase : PopupPage, INorratecPopupPage, IDisposable
{
    public static readonly BindableProperty StatusBarContentColorStyleProperty = BindableProperty.Create(nameof(StatusBarContentColorStyle), typeof(ColorStyle), typeof(NorratecPopupPageBase));

    private bool _hasAppeared;
    private bool _isDisposed;

    public ColorStyle StatusBarContentColorStyle
    {
        get => (ColorStyle)GetValue(StatusBarContentColorStyleProperty);
        set => SetValue(StatusBarContentColorStyleProperty, value);
    }

    /// <summary>
    /// Indicates whether the popup has appeared or not.
    /// </summary>
    public bool HasAppeared
    {
        get => _hasAppeared;
        private set
        {
            _hasAppeared = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Indicates whether the popup should keep its view model instance after it is popped.
    /// </summary>
    public virtual bool ShouldReusePopup => false;

    protected NorratecPopupPageBase()
    {
        // Leak monitoring runs only under a debugger, and not for popups kept for reuse.
        // ShouldReusePopup is virtual and read here before any derived constructor body runs, so
        // overrides must not rely on derived fields.
        if (!Debugger.IsAttached || ShouldReusePopup) return;

        LeakMonitorBehavior.SetCascade(this, true);
    }

    /// <inheritdoc cref="IPopupPage.SetDefaultClosingResult"/>
    public virtual void SetDefaultClosingResult()
    {
    }

    /// <inheritdoc cref="IPopupPage.SetDefaultClosedResult"/>
    public virtual void SetDefaultClosedResult()
    {
    }

    protected override void OnAppearingAnimationEnd()
    {
        HasAppeared = true;

        base.OnAppearingAnimationEnd();
    }

    protected override bool OnBackgroundClicked()
    {
        // A background tap closes the popup only after the appearing animation has finished, so
        // taps during opening are ignored.
        return HasAppeared && CloseWhenBackgroundIsClicked;
    }

    #region Dispose

    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed) return;

        if (disposing)
        {
            // Note: casting on foreach doesn't work because it assigns 'descendant' as 'var', not as 'Element'
            var descendants =
                this.GetVisualTreeDescendants().OfType<IDisposable>().Except([this]);

            // The page itself is excluded: _isDisposed is set only after this loop, so disposing
            // it here would re-enter.
            foreach (var descendant in descendants)
            {
                descendant.Dispose();
            }

            BindingContext = null;
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion // Dispose
}
