// Stand-in for CommunityToolkit.Maui: turns touches on a view into a pressed state and a command.
using System.Windows.Input;
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// The platform reports each touch through HandleTouch (the phone stand-in does so for a tap): a
/// started touch shows the view Pressed; a completed one shows it Default again and executes Command;
/// a canceled one only shows it Default.
/// </summary>
public class TouchBehavior : Behavior<VisualElement>
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchBehavior));

    public static readonly BindableProperty CurrentTouchStateProperty =
        BindableProperty.Create(nameof(CurrentTouchState), typeof(TouchState), typeof(TouchBehavior), TouchState.Default);

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public TouchState CurrentTouchState
    {
        get => (TouchState)GetValue(CurrentTouchStateProperty);
        set => SetValue(CurrentTouchStateProperty, value);
    }

    /// <summary>
    /// The view the behavior is attached to, null while detached.
    /// </summary>
    public VisualElement? View { get; private set; }

    public virtual void HandleTouch(TouchStatus status)
    {
        if (View is null)
        {
            return;
        }

        CurrentTouchState = status == TouchStatus.Started ? TouchState.Pressed : TouchState.Default;

        if (status == TouchStatus.Completed && Command?.CanExecute(null) is true)
        {
            Command.Execute(null);
        }
    }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        View = bindable;
        BehaviorBindingContext.Follow(this, bindable);
        OnAttachedTo(bindable, bindable.Handler?.PlatformView ?? bindable);
    }

    /// <summary>
    /// Called once attached, with the platform view (the element itself while it has no handler).
    /// </summary>
    protected virtual void OnAttachedTo(VisualElement bindable, object platformView)
    {
    }

    /// <summary>
    /// Called before detaching, with the platform view (the element itself while it has no handler).
    /// </summary>
    protected virtual void OnDetachedFrom(VisualElement bindable, object platformView)
    {
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        OnDetachedFrom(bindable, bindable.Handler?.PlatformView ?? bindable);
        BehaviorBindingContext.Release(this);
        View = null;
        base.OnDetachingFrom(bindable);
    }
}
