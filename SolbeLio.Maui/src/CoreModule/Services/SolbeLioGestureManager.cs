/*
 * Drives touch feedback for AnimatedTouchBehavior. HandleTouch turns raw touch statuses into a
 * stored status and a pressed or default state. On a completed touch it selects the item in an
 * enclosing CollectionView, clicks a button element and raises the behavior's completed event.
 * ChangeStateAsync reads the stored state, stops any running animation, switches the element's
 * visual state and plays the pressed or released animation with the configured easing and
 * duration. Starting and aborting an animation both use one animation name on the element, so
 * ChangeStateAsync stops the previous animation before starting a new one.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Behaviors;
using MITAREL.Agnostics.Abstractions.Logging;

namespace SolbeLio.Maui.CoreModule.Services;

public sealed class SolbeLioGestureManager
{
    private const string AnimationName = "TouchGestureAnimation";

    public static void HandleTouch(in AnimatedTouchBehavior sender, in TouchStatus status)
    {
        if (sender.IsEnabled is false)
        {
            return;
        }

        // touchStatus is a local copy, so the canceled rewrite below changes what is stored
        // without touching the caller's value.
        var touchStatus = status;

        // A Started touch on a behavior that cannot execute stores nothing; for any other status,
        // CanExecute false rewrites the status to Canceled, which maps to Default, so the
        // Completed check below cannot fire.
        if (status is not TouchStatus.Started || sender.CanExecute)
        {

            if (sender.CanExecute is false)
            {
                touchStatus = TouchStatus.Canceled;
            }

            var touchState = touchStatus switch
            {
                TouchStatus.Started => TouchState.Pressed,
                _ => TouchState.Default
            };

            UpdateStatusAndState(in sender, in touchStatus, in touchState);
        }

        if (touchStatus is TouchStatus.Completed)
        {
            OnTappedCompleted(in sender);
        }
    }

    /// <summary>
    /// The state comes from CurrentTouchState as set by HandleTouch, not from a parameter.
    /// </summary>
    public async Task ChangeStateAsync(AnimatedTouchBehavior sender, bool animated)
    {
        var touchState = sender.CurrentTouchState;
        AbortAnimation(sender);

        if (sender.Element is not null)
        {
            var visualElement = sender.Element;
            UpdateVisualState(visualElement, touchState);
        }

        // When animated is false the animation still runs, but a TaskCanceledException is logged
        // instead of reaching the caller; with true it propagates.
        if (animated is false)
        {
            try
            {
                await RunAnimationTaskAsync(sender, touchState);
            }
            catch (TaskCanceledException taskCanceledException)
            {
                MitarelStaticLogger.Error(taskCanceledException, null);
            }
            return;
        }

        await RunAnimationTaskAsync(sender, touchState);
    }

    public void AbortAnimation(AnimatedTouchBehavior touchBehavior)
    {
        var element = touchBehavior.Element;
        if (element is null)
        {
            return;
        }

        element.AbortAnimation(AnimationName);
    }

    /// <summary>
    /// CanExecute is checked again here because this method is public and can be called without
    /// going through HandleTouch.
    /// </summary>
    public static void OnTappedCompleted(in AnimatedTouchBehavior sender)
    {
        if (sender.CanExecute is false)
        {
            return;
        }

        HandleCollectionViewSelection(in sender);

        if (sender.Element is IButtonController buttonController)
        {
            buttonController.SendClicked();
        }

        sender.RaiseTouchGestureCompleted();
    }

    private static void HandleCollectionViewSelection(in AnimatedTouchBehavior sender)
    {
        // The element that is the direct child of the nearest CollectionView supplies the binding
        // context, which is taken to be the tapped item.
        if (sender.Element is null || TryFindParentElementWithParentOfType(sender.Element, out VisualElement? childElement, out CollectionView? parentCollectionView) is false)
        {
            return;
        }

        if (parentCollectionView is null)
        {
            return;
        }

        var bindingContext = childElement.BindingContext;

        switch (parentCollectionView.SelectionMode)
        {
            case SelectionMode.Single:
                parentCollectionView.SelectedItem = bindingContext;
                break;
            case SelectionMode.Multiple:
                // Multiple selection toggles the item on a copied list: with items {A, B}, tapping
                // B leaves {A} and tapping C gives {A, B, C}; the copy is then applied as a whole.
                var selectedItems = parentCollectionView.SelectedItems is IList<object> currentItems ? new List<object>(currentItems) : new List<object>();
                if (!selectedItems.Remove(bindingContext))
                {
                    selectedItems.Add(bindingContext);
                }
                parentCollectionView.UpdateSelectedItems(selectedItems);
                break;
            case SelectionMode.None:
                break;
            default:
                throw new NotSupportedException($"{nameof(parentCollectionView.SelectionMode)} {parentCollectionView.SelectionMode} is not yet supported");
        }
    }

    /// <summary>
    /// Walks up Parent links until an ancestor of type T is found, returning that ancestor and the
    /// element just below it; the walk stops when a parent is not a VisualElement.
    /// </summary>
    private static bool TryFindParentElementWithParentOfType<T>(in VisualElement element, out VisualElement? child, out T? parent) where T : VisualElement
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));

        var currentElement = element;

        child = null;
        parent = null;

        while (currentElement?.Parent is not null)
        {
            if (currentElement.Parent is T targetElement)
            {
                child = currentElement;
                parent = targetElement;

                return true;
            }

            currentElement = currentElement.Parent as VisualElement;
        }

        return false;
    }

    private static void UpdateStatusAndState(in AnimatedTouchBehavior sender, in TouchStatus status, in TouchState state)
    {
        sender.CurrentTouchStatus = status;
        sender.CurrentTouchState = state;
    }

    /// <summary>
    /// These state names must match the visual states defined on the element; any other TouchState
    /// throws.
    /// </summary>
    private static void UpdateVisualState(in VisualElement visualElement, in TouchState touchState)
    {
        var visualStateString = touchState switch
        {
            TouchState.Default => "Unpressed",
            TouchState.Pressed => "Pressed",
            _ => throw new NotSupportedException($"{nameof(TouchState)} {touchState} is not yet supported")
        };

        VisualStateManager.GoToState(visualElement, visualStateString);
    }

    private static async Task RunAnimationTaskAsync(AnimatedTouchBehavior sender, TouchState touchState, double? durationMultiplier = null)
    {
        if (sender.Element is null || sender.IsEnabled is false)
        {
            return;
        }

        var (easing, duration) = GetEasingAndDurationForCurrentState(touchState, sender);
        if (durationMultiplier.HasValue)
        {
            // The multiplier is cast to int before multiplying, so a value of 2.7 turns 100 ms
            // into 200 ms.
            duration = (int)durationMultiplier.Value * duration;
        }
        // A negative duration is clamped to zero before the cast to uint below.
        duration = Math.Max(duration, 0);

        // ForceYielding makes the await yield before the animation is committed, even when the
        // caller is already on a suitable context.
        await CommitAnimationAsync(sender, touchState, easing, duration).ConfigureAwait(ConfigureAwaitOptions.ForceYielding);
    }

    private static async Task CommitAnimationAsync(AnimatedTouchBehavior sender, TouchState touchState, Easing easing, int duration)
    {
        var animation = touchState is TouchState.Pressed ? sender.PressedAnimation : sender.ReleasedAnimation;
        // The animation is committed with a 16 ms frame rate under the shared name that
        // AbortAnimation cancels.
        await animation.CommitAsync(sender.Element!, AnimationName, 16, (uint)duration, easing);
    }

    /// <summary>
    /// Starts from the default duration and easing; the Pressed case replaces each value only when
    /// its pressed property was explicitly set, for example an unset pressed duration with a
    /// default of 150 keeps 150.
    /// </summary>
    private static (Easing easing, int duration) GetEasingAndDurationForCurrentState(in TouchState touchState, in AnimatedTouchBehavior sender)
    {
        var easing = sender.DefaultAnimationEasing;
        var duration = sender.DefaultAnimationDuration;

        switch (touchState)
        {
            case TouchState.Default:
                duration = sender.IsSet(AnimatedTouchBehavior.DefaultAnimationDurationProperty) ? sender.DefaultAnimationDuration : duration;
                easing = sender.IsSet(AnimatedTouchBehavior.DefaultAnimationEasingProperty) ? sender.DefaultAnimationEasing : easing;
                break;
            case TouchState.Pressed:
                duration = sender.IsSet(AnimatedTouchBehavior.PressedAnimationDurationProperty) ? sender.PressedAnimationDuration : duration;
                easing = sender.IsSet(AnimatedTouchBehavior.PressedAnimationEasingProperty) ? sender.PressedAnimationEasing : easing;
                break;
            default:
                throw new NotSupportedException($"{nameof(TouchState)} {touchState} is not yet supported");
        }

        return (easing, duration);
    }
}
