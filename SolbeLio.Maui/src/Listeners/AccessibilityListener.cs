/*
 * Relays Android accessibility and touch-exploration state changes to an AnimatedTouchBehavior,
 * which then refreshes its click handling. The behavior is held only through a weak reference, so
 * the listener does not keep it alive. Each callback does nothing once the behavior has been
 * collected. Disposing clears the target, so later callbacks do nothing.
 */
using Android.Views.Accessibility;
using SolbeLio.Maui.CoreModule.Behaviors;

namespace SolbeLio.Maui.Listeners;

public sealed class AccessibilityListener : Java.Lang.Object,
    AccessibilityManager.IAccessibilityStateChangeListener,
    AccessibilityManager.ITouchExplorationStateChangeListener
{
    private readonly WeakReference<AnimatedTouchBehavior> _platformTouchBehaviorReference;

    internal AccessibilityListener(AnimatedTouchBehavior platformTouchBehavior)
    {
        _platformTouchBehaviorReference = new WeakReference<AnimatedTouchBehavior>(platformTouchBehavior);
    }

    public void OnAccessibilityStateChanged(bool enabled)
    {
        if (_platformTouchBehaviorReference.TryGetTarget(out var handler))
        {
            handler.UpdateClickHandler();
        }
    }

    public void OnTouchExplorationStateChanged(bool enabled)
    {
        if (_platformTouchBehaviorReference.TryGetTarget(out var handler))
        {
            handler.UpdateClickHandler();
        }
    }

    // Prevent memory leaks
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _platformTouchBehaviorReference.SetTarget(null!);
        }

        base.Dispose(disposing);
    }
}
