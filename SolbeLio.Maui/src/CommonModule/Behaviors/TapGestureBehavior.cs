/*
 * Forwards the behavior's bindable properties to a single TapGestureRecognizer through bindings
 * whose source is the behavior itself, so setting Command, CommandParameter or
 * NumberOfTapsRequired here updates the recognizer. A behavior does not get the attached view's
 * binding context, so OnAttachedTo copies it and the view's BindingContextChanged keeps it in step
 * until detaching.
 */
using System.Windows.Input;

namespace SolbeLio.Maui.CommonModule.Behaviors;

/// <summary>
/// Gives the view it is attached to a tap (of NumberOfTapsRequired taps) that runs Command with
/// CommandParameter; the command and its parameter bind in the view's binding context.
/// </summary>
public class TapGestureBehavior : Behavior<View>
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureBehavior));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureBehavior));

    public static readonly BindableProperty NumberOfTapsRequiredProperty =
        BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureBehavior), 1);

    private readonly TapGestureRecognizer _tapGestureRecognizer = new();
    private View? _view;

    /// <summary>
    /// The bindings are set once per instance. Because their source is this behavior, they do not
    /// depend on the recognizer's own binding context.
    /// </summary>
    public TapGestureBehavior()
    {
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.NumberOfTapsRequiredProperty, new Binding(nameof(NumberOfTapsRequired), source: this));
    }

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public int NumberOfTapsRequired
    {
        get => (int)GetValue(NumberOfTapsRequiredProperty);
        set => SetValue(NumberOfTapsRequiredProperty, value);
    }

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        _view = bindable;
        // The context is copied before the handler is hooked up, so bindings on Command resolve
        // against the context the view already has.
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += OnViewBindingContextChanged;
        bindable.GestureRecognizers.Add(_tapGestureRecognizer);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.GestureRecognizers.Remove(_tapGestureRecognizer);
        bindable.BindingContextChanged -= OnViewBindingContextChanged;
        _view = null;
        // The handler is removed first so it cannot set the context again; clearing it stops
        // Command and its parameter from resolving against the old view model after detaching.
        BindingContext = null;
        base.OnDetachingFrom(bindable);
    }

    private void OnViewBindingContextChanged(object? sender, EventArgs e) => BindingContext = _view?.BindingContext;
}
