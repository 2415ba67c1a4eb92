/*
 * Lets a behavior react to any event of its view, chosen by name at runtime. On attach it follows
 * the view's binding context, finds the named event by reflection and subscribes a delegate built
 * from one private method, so each raise reaches OnFired in the derived behavior. Changing
 * EventName while attached drops the old subscription before adding the new one, and detaching
 * removes it.
 */
using System.Reflection;

namespace NORRATEC.Mvvm.Maui.BaseObjects;

/// <summary>
/// Behavior that listens to the event named by <see cref="EventName"/> on the view it is attached
/// to and hands each raise to <see cref="OnFired"/>.
/// </summary>
public abstract class EventBehaviorBase : Behavior<View>
{
    public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventBehaviorBase),
            propertyChanged: (bindable, _, _) => ((EventBehaviorBase)bindable).Resubscribe());

    public static readonly BindableProperty EventArgsConverterProperty =
        BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventBehaviorBase));

    public static readonly BindableProperty EventArgsConverterParameterProperty =
        BindableProperty.Create(nameof(EventArgsConverterParameter), typeof(object), typeof(EventBehaviorBase));

    /// <summary>
    /// One method serves every event type: CreateDelegate binds it to this instance with the
    /// event's own handler type, and its (object, EventArgs) parameters accept the arguments of
    /// handlers whose args derive from EventArgs.
    /// </summary>
    private static readonly MethodInfo OnEventRaisedMethod =
        typeof(EventBehaviorBase).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic)!;

    private View? _view;
    private EventInfo? _eventInfo;
    private Delegate? _handler;

    public string? EventName
    {
        get => (string?)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    /// <summary>
    /// Turns the event's arguments into the value handed on.
    /// </summary>
    public IValueConverter? EventArgsConverter
    {
        get => (IValueConverter?)GetValue(EventArgsConverterProperty);
        set => SetValue(EventArgsConverterProperty, value);
    }

    public object? EventArgsConverterParameter
    {
        get => GetValue(EventArgsConverterParameterProperty);
        set => SetValue(EventArgsConverterParameterProperty, value);
    }

    protected abstract void OnFired(object sender, EventArgs eventArgs);

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);

        _view = bindable;
        // The behavior's bindings (command, parameter) resolve against the view's binding context.
        BindingContext = bindable.BindingContext;
        // Keeps the behavior's binding context in step when the view gets a new one later.
        bindable.BindingContextChanged += OnViewBindingContextChanged;
        Subscribe();
    }

    protected override void OnDetachingFrom(View bindable)
    {
        // Runs before _view is cleared, because RemoveEventHandler needs the view the handler was
        // added to.
        Unsubscribe();
        bindable.BindingContextChanged -= OnViewBindingContextChanged;
        _view = null;

        base.OnDetachingFrom(bindable);
    }

    private void OnViewBindingContextChanged(object? sender, EventArgs e) => BindingContext = _view?.BindingContext;

    private void Resubscribe()
    {
        Unsubscribe();
        Subscribe();
    }

    private void Subscribe()
    {
        if (_view is null || string.IsNullOrEmpty(EventName))
        {
            return;
        }

        // An unknown name throws, e.g. EventName "Tapped" on a view type that has no such public
        // event.
        _eventInfo = _view.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{GetType().Name}: no event named '{EventName}' on {_view.GetType().Name}.");
        _handler = OnEventRaisedMethod.CreateDelegate(_eventInfo.EventHandlerType!, this);
        _eventInfo.AddEventHandler(_view, _handler);
    }

    private void Unsubscribe()
    {
        if (_view is not null && _eventInfo is not null && _handler is not null)
        {
            _eventInfo.RemoveEventHandler(_view, _handler);
        }

        _eventInfo = null;
        _handler = null;
    }

    /// <summary>
    /// Its parameters must stay compatible with every handler type the delegate is created for.
    /// </summary>
    private void OnEventRaised(object sender, EventArgs eventArgs) => OnFired(sender, eventArgs);
}
