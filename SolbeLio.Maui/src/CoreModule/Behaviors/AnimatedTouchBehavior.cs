using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using SolbeLio.Maui.CoreModule.Services;
using Animation = Microsoft.Maui.Controls.Animation;

namespace SolbeLio.Maui.CoreModule.Behaviors;

/// <summary>
/// Touch behavior whose press and release are played by PressedAnimation and ReleasedAnimation of
/// a subclass. Every touch goes through SolbeLioGestureManager, which sets the status and state,
/// selects the item of a CollectionView row and, on a completed tap, raises TouchGestureCompleted
/// and runs Command with CommandParameter.
/// </summary>
public abstract class AnimatedTouchBehavior : TouchBehavior
{
    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(AnimatedTouchBehavior));

    public static readonly BindableProperty IsEnabledProperty =
        BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(AnimatedTouchBehavior), true);

    public static readonly BindableProperty CurrentTouchStatusProperty =
        BindableProperty.Create(nameof(CurrentTouchStatus), typeof(TouchStatus), typeof(AnimatedTouchBehavior), TouchStatus.Completed);

    public static readonly BindableProperty DefaultAnimationDurationProperty =
        BindableProperty.Create(nameof(DefaultAnimationDuration), typeof(int), typeof(AnimatedTouchBehavior), 200);

    public static readonly BindableProperty DefaultAnimationEasingProperty =
        BindableProperty.Create(nameof(DefaultAnimationEasing), typeof(Easing), typeof(AnimatedTouchBehavior), Easing.Linear);

    public static readonly BindableProperty PressedAnimationDurationProperty =
        BindableProperty.Create(nameof(PressedAnimationDuration), typeof(int), typeof(AnimatedTouchBehavior), 200);

    public static readonly BindableProperty PressedAnimationEasingProperty =
        BindableProperty.Create(nameof(PressedAnimationEasing), typeof(Easing), typeof(AnimatedTouchBehavior), Easing.Linear);

    private readonly SolbeLioGestureManager _gestureManager = new();

    public event EventHandler? TouchGestureCompleted;

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public bool IsEnabled
    {
        get => (bool)GetValue(IsEnabledProperty);
        set => SetValue(IsEnabledProperty, value);
    }

    public TouchStatus CurrentTouchStatus
    {
        get => (TouchStatus)GetValue(CurrentTouchStatusProperty);
        set => SetValue(CurrentTouchStatusProperty, value);
    }

    public int DefaultAnimationDuration
    {
        get => (int)GetValue(DefaultAnimationDurationProperty);
        set => SetValue(DefaultAnimationDurationProperty, value);
    }

    public Easing DefaultAnimationEasing
    {
        get => (Easing)GetValue(DefaultAnimationEasingProperty);
        set => SetValue(DefaultAnimationEasingProperty, value);
    }

    public int PressedAnimationDuration
    {
        get => (int)GetValue(PressedAnimationDurationProperty);
        set => SetValue(PressedAnimationDurationProperty, value);
    }

    public Easing PressedAnimationEasing
    {
        get => (Easing)GetValue(PressedAnimationEasingProperty);
        set => SetValue(PressedAnimationEasingProperty, value);
    }

    /// <summary>
    /// The element the behavior is attached to, null while detached.
    /// </summary>
    public VisualElement? Element => View;

    /// <summary>
    /// A touch counts only while the behavior is enabled and its command (if any) can run.
    /// </summary>
    public bool CanExecute => IsEnabled && (Command?.CanExecute(CommandParameter) ?? true);

    public abstract Animation? PressedAnimation { get; }

    public abstract Animation? ReleasedAnimation { get; }

    public override void HandleTouch(TouchStatus status) => SolbeLioGestureManager.HandleTouch(this, status);

    /// <summary>
    /// Runs Command with CommandParameter, then tells the listeners that the tap completed.
    /// </summary>
    public void RaiseTouchGestureCompleted()
    {
        if (Command?.CanExecute(CommandParameter) is true)
        {
            Command.Execute(CommandParameter);
        }

        TouchGestureCompleted?.Invoke(Element, EventArgs.Empty);
    }

    protected override async void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Each new state plays its animation from where the element stands.
        if (propertyName == CurrentTouchStateProperty.PropertyName)
        {
            await _gestureManager.ChangeStateAsync(this, true);
        }
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        _gestureManager.AbortAnimation(this);
        base.OnDetachingFrom(bindable);
    }
}
