/*
 * Combines a list of child commands into one ICommand. It can run when any child can, and running
 * it runs every child that can run at that moment. Each change to the list rebuilds one merged
 * subscription to all the children's CanExecuteChanged events. Those events are re-raised as this
 * command's own event until it is disposed.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using System;
using Microsoft.Maui.Controls;
using MITAREL.Core.Collections.Concurrent;

namespace NORRATEC.Mvvm.Maui.Commands;

[ContentProperty(nameof(Commands))]
public class MultiCommand : ICommand, IDisposable
{
    public ConcurrentObservableList<ICommand> Commands { get; } = new();

    private readonly IDisposable _commandsCollectionChangedSubscription;
    private bool _isDisposed;
    private IDisposable? _commandsCanExecuteChanged;

    public MultiCommand()
    {
        _commandsCollectionChangedSubscription = Commands.CollectionChangedObservable
           .Subscribe(e => OnCollectionChanged(e.EventArgs));
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter)
        => Commands.Any(command => command.CanExecute(parameter));

    public void Execute(object? parameter)
    {
        // Where is lazy, so each child's CanExecute is checked just before that child runs, after
        // the earlier children have executed.
        foreach (var command in Commands.Where(command => command.CanExecute(parameter)))
        {
            command.Execute(parameter);
        }
    }

    private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // Dropping the old merged subscription first keeps removed children from raising events
        // and stops handlers piling up on children that stay in the list.
        _commandsCanExecuteChanged?.Dispose();
        // OfType skips null entries, so a null in the list is never subscribed to.
        _commandsCanExecuteChanged = Commands.OfType<ICommand>()
           .Select(x => Observable.FromEventPattern<EventHandler, EventArgs>(h => x.CanExecuteChanged += h,
                h => x.CanExecuteChanged -= h))
           .Merge()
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
            _commandsCollectionChangedSubscription.Dispose();
            _commandsCanExecuteChanged?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(isDisposing: true);
        GC.SuppressFinalize(this);
    }
}
