namespace NORRATEC.Mvvm.Maui.Behaviors;

using System;
using Microsoft.Maui.Controls;
using System.Reactive.Disposables;
using NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// Behavior used to dispose of a CompositeDisposable stack when a VisualElement is unloaded
/// </summary>
/// <param name="disposable"> The disposable </param>
/// <param name="onLoadedAction"> 
/// Optional action to execute when onLoaded is triggered  
/// </param>
public class DisposeOnUnloadBehavior(
    CompositeDisposable disposable,
    System.Action? onLoadedAction = null)
    : Behavior<VisualElement>, IInitializeBehavior
{
    /// <summary>
    /// The same instance is cleared on each unload and disposed on detach.
    /// </summary>
    private readonly CompositeDisposable _disposable = disposable;
    private readonly System.Action? _onLoadedAction = onLoadedAction;

    /// <inheritdoc/>
    public void Attach(View view) => OnElementLoaded(view, null);

    /// <inheritdoc/>
    public void Detach(View view) => OnElementUnloaded(view, null);

    /// <inheritdoc/>
    protected override void OnAttachedTo(VisualElement element)
    {
        element.Unloaded += OnElementUnloaded;
        element.Loaded += OnElementLoaded;

        base.OnAttachedTo(element);
    }

    /// <inheritdoc/>
    protected override void OnDetachingFrom(VisualElement element)
    {
        element.Unloaded -= OnElementUnloaded;
        element.Loaded -= OnElementLoaded;
        // Dispose, unlike Clear, leaves the composite disposing anything added to it later.
        _disposable.Dispose();

        base.OnDetachingFrom(element);
    }

    private void OnElementLoaded(object? sender, EventArgs e) 
        => _onLoadedAction?.Invoke();

    /// <summary>
    /// Clear disposes the current entries but keeps the composite usable, so it can be filled again
    /// on the next load.
    /// </summary>
    private void OnElementUnloaded(object? sender, EventArgs e) 
        => _disposable.Clear();
}
