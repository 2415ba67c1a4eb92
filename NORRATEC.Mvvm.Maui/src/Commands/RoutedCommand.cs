/*
 * Forwards ICommand calls to a command held in a bindable property, so the target can be set
 * through data binding. Whenever that property changes, the subscription to the previous command's
 * CanExecuteChanged is swapped for one on the new command. Those events are then re-raised from
 * this object.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using JetBrains.Annotations;
using NORRATEC.Mvvm.Maui.Extensions;

namespace NORRATEC.Mvvm.Maui.Commands;

public class RoutedCommand : BindableObject, ICommand, IDisposable
{
    public event EventHandler? CanExecuteChanged;

    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<RoutedCommand, ICommand?>(nameof(Command), propertyChanged: e =>
            e.Item1.OnCommandChanged(e.Item3));

    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions
        .CreateBindableProperty<RoutedCommand, object?>(nameof(CommandParameter));


    private bool _isDisposed;
    private IDisposable? _canExecuteChangedObservable;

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

    public bool CanExecute(object? parameter)
        => Command?.CanExecute(parameter) ?? false;

    public void Execute(object? parameter)
    {
        // A missing command makes this a no-op.
        Command?.Execute(parameter);
    }

    private void OnCommandChanged(ICommand? command)
    {
        // Disposing first detaches from the previous command, so it can no longer raise this
        // object's event.
        _canExecuteChangedObservable?.Dispose();
        // A null command leaves no subscription, so CanExecuteChanged stays silent until a command
        // is set.
        _canExecuteChangedObservable = command is null
            ? null
            : Observable
           .FromEventPattern<EventHandler, EventArgs>(h => command.CanExecuteChanged += h,
                h => command.CanExecuteChanged -= h)
           .Subscribe(_ => RaiseCanExecuteChanged());
    }

    private void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    protected virtual void Dispose(bool isDisposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (isDisposing)
        {
            // Only the managed subscription is released here, and the flag makes a second call
            // return early.
            _canExecuteChangedObservable?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(isDisposing: true);
        GC.SuppressFinalize(this);
    }
}
