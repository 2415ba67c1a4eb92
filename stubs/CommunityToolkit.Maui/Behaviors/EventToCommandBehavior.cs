// Stand-in for CommunityToolkit.Maui: runs a command when the attached view raises a named event.
using System.Reflection;
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Subscribes to the event named EventName on the view it is attached to; each time it is raised,
/// Command is executed with the event arguments when it can execute.
/// </summary>
public class EventToCommandBehavior : Behavior<VisualElement>
{
    public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior),
            propertyChanged: (bindable, _, _) => ((EventToCommandBehavior)bindable).Resubscribe());

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

    private static readonly MethodInfo OnEventRaisedMethod =
        typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic)!;

    private VisualElement? _view;
    private EventInfo? _eventInfo;
    private Delegate? _handler;

    public string? EventName
    {
        get => (string?)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        _view = bindable;
        BehaviorBindingContext.Follow(this, bindable);
        Subscribe();
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        Unsubscribe();
        BehaviorBindingContext.Release(this);
        _view = null;
        base.OnDetachingFrom(bindable);
    }

    private void Resubscribe()
    {
        Unsubscribe();
        Subscribe();
    }

    private void Subscribe()
    {
        if (_view is null || string.IsNullOrWhiteSpace(EventName))
        {
            return;
        }

        _eventInfo = _view.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event named '{EventName}' on {_view.GetType().Name}.");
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

    private void OnEventRaised(object? sender, EventArgs eventArgs)
    {
        // The command always gets the raw event arguments, unlike the toolkit's behavior, which
        // has CommandParameter and EventArgsConverter properties to choose what the command
        // receives; this stub has neither.
        if (Command?.CanExecute(eventArgs) is true)
        {
            Command.Execute(eventArgs);
        }
    }
}
