using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using MITAREL.Core.Extensions;
using Animation = Microsoft.Maui.Controls.Animation;
#if ANDROID
using PlatformView = Android.Views.View;
#else
using PlatformView = System.Object;
#endif

namespace SolbeLio.Maui.CoreModule.Behaviors;

/// <summary>
/// Base for touch behaviors that react to CurrentTouchState. It subscribes on attach and clears the
/// subscription on detach.
/// </summary>
public abstract class ViewPressedAnimationBehaviorBase : TouchBehavior
{
    private readonly CompositeDisposable _disposable;

    protected ViewPressedAnimationBehaviorBase()
    {
        _disposable = new CompositeDisposable();
    }

    protected void SubscribeToObservable()
    {
        // Each change of CurrentTouchState is forwarded to OnTouchStateChanged with the new state.
        this.GetPropertyChangedObservable(nameof(CurrentTouchState))
            .Select(_ => CurrentTouchState)
            .Subscribe(OnTouchStateChanged)
            .DisposeWith(_disposable);
    }

    protected virtual void ClearDisposable()
    {
        // Clear rather than Dispose keeps the container usable, so a later re-attach can subscribe
        // again.
        _disposable.Clear();
    }

    protected abstract void OnTouchStateChanged(TouchState currentState);

    protected override void OnAttachedTo(VisualElement bindable, PlatformView platformView)
    {
        base.OnAttachedTo(bindable, platformView);
        SubscribeToObservable();
    }

    protected override void OnDetachedFrom(VisualElement bindable, PlatformView platformView)
    {
        // Unsubscribe before base detach so no state change reaches a detached view.
        ClearDisposable();
        base.OnDetachedFrom(bindable, platformView);
    }
}

/// <summary>
/// Scales a view to 0.97 and opacity 0.9 while pressed, and back to 1 on Default. Other states are
/// ignored.
/// </summary>
public class ViewZoomingOutAnimationPressedBehavior : ViewPressedAnimationBehaviorBase
{
    private readonly CompositeDisposable _disposable = new();

    protected override void OnTouchStateChanged(TouchState currentState)
    {
        // Throws if no view is attached. Callbacks only arrive between attach and detach.
        var element = (View)View!;
        switch (currentState)
        {
            case TouchState.Default:
            {
                var animation = new Animation();
                animation.Add(0, 1,
                    new Animation(
                        v => element.Scale = v,
                        element.Scale,
                        1));
                animation.Add(0, 1,
                    new Animation(
                        v => element.Opacity = v,
                        element.Opacity,
                        1));
                // Both states commit under the same name "TouchStateAnimation", so a new state
                // replaces the running one. Each runs 200 ms at 16 ms steps.
                animation.DisposeWith(_disposable)
                    .Commit(element, "TouchStateAnimation", 16, 200);
                break;
            }
            case TouchState.Pressed:
            {
                var animation = new Animation();
                animation.Add(0, 1,
                    new Animation(
                        v => element.Scale = v,
                        element.Scale,
                        0.97));
                animation.Add(0, 1,
                    new Animation(
                        v => element.Opacity = v,
                        element.Opacity,
                        0.9));
                animation.DisposeWith(_disposable)
                    .Commit(element, "TouchStateAnimation", 16, 200);
                break;
            }
        }
    }

    protected override void ClearDisposable()
    {
        base.ClearDisposable();
        // Clear, like the base, disposes the current animations but keeps this container usable
        // for a later re-attach.
        _disposable.Clear();
    }
}
