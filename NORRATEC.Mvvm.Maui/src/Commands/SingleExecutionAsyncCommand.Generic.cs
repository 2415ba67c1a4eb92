namespace NORRATEC.Mvvm.Maui.Commands;

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

/// <summary>
/// An async command, that immediately exits, if it is called while a previous execution of the command is ongoing
///<para>
/// Exceptions thrown while executing the task are rethrown by default.
/// If onException action is defined, exceptions thrown while executing the task,
/// and also exceptions thrown by the input callbacks will be passed onto the provided defined action.
///</para>
/// </summary>
public class SingleExecutionAsyncCommand<T> : IAsyncRelayCommand<T>
{
    private readonly IAsyncRelayCommand<T> _asyncRelayCommand;
    /// <summary>
    /// Separate locks for each event so subscribing to one never waits on the other.
    /// </summary>
    private readonly object _canExecuteEventObjectLock = new();
    private readonly object _propertyChangedEventObjectLock = new();
    private readonly Action<Exception> _onException;

    private readonly bool _continueOnCapturedContext;

    /// <summary>
    /// Event that fires when <see cref="CanExecute"/> state has changed
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        add
        {
            lock (_canExecuteEventObjectLock)
            {
                // Handlers are stored on the inner command, so its raises reach subscribers of
                // this wrapper.
                _asyncRelayCommand.CanExecuteChanged += value;
            }
        }

        remove
        {
            lock (_canExecuteEventObjectLock)
            {
                _asyncRelayCommand.CanExecuteChanged -= value;
            }
        }
    }

    /// <summary>
    /// Event that fires when <see cref="PropertyChanged"/> state has changed
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            lock (_propertyChangedEventObjectLock)
            {
                // Forwarded the same way, so property changes such as IsRunning come from the
                // inner command.
                _asyncRelayCommand.PropertyChanged += value;
            }
        }

        remove
        {
            lock (_propertyChangedEventObjectLock)
            {
                _asyncRelayCommand.PropertyChanged -= value;
            }
        }
    }

    /// <summary>
    ///     Asynchronous command, which propagates <see cref="Exception"/>s to the caller
    /// </summary>
    public SingleExecutionAsyncCommand(
        Func<T?, Task> execute,
        Func<T?, bool>? canExecute = null,
        Action<Exception>? onException = null,
        bool continueOnCapturedContext = false)
        : this(onException, continueOnCapturedContext) 
        => _asyncRelayCommand = new AsyncRelayCommand<T>(execute, param => canExecute?.Invoke(param) ?? true);

    /// <summary>
    ///     Asynchronous command, which propagates <see cref="Exception"/>s to the caller
    /// </summary>
    public SingleExecutionAsyncCommand(
        Func<T?, Task> execute,
        Func<bool>? canExecute,
        Action<Exception>? onException = null,
        bool continueOnCapturedContext = false)
        : this(onException, continueOnCapturedContext) 
        => _asyncRelayCommand = new AsyncRelayCommand<T>(execute, _ => canExecute());

    /// <summary>
    /// Shared by both public constructors, which then set the inner command themselves.
    /// </summary>
    private SingleExecutionAsyncCommand(Action<Exception>? onException, bool continueOnCapturedContext)
    {
        _continueOnCapturedContext = continueOnCapturedContext;
        _onException = onException;
    }

    /// <summary>
    /// Gets the <see cref="Task"/> instance currently in use, if present.
    /// </summary>
    public Task? ExecutionTask => _asyncRelayCommand.ExecutionTask;

    /// <summary>
    /// Gets a value indicating whether cancellation is supported for the current command.
    /// </summary>
    public bool CanBeCanceled => _asyncRelayCommand.CanBeCanceled;

    /// <summary>
    /// Gets a value indicating whether a pending operation for this command has been canceled
    /// </summary>
    public bool IsCancellationRequested => _asyncRelayCommand.IsCancellationRequested;

    /// <summary>
    /// Gets a value indicating whether an execution of the command is currently active
    /// </summary>
    public bool IsRunning => _asyncRelayCommand.IsRunning;

    /// <summary>
    /// Executes the command asynchronously with the given parameter.
    /// </summary>
    /// <param name="parameter">
    ///         The parameter to be passed to the command's logic.
    /// </param>
    /// <returns>
    /// A task that represents the asynchronous execution of the command.
    ///</returns>
    public async Task ExecuteAsync(object parameter)
    {
        try
        {
            // A call made while a run is active returns at once, so only one run is active at a
            // time.
            if (!IsRunning)
            {
                // The object argument is passed through to the inner command's object overload.
                await _asyncRelayCommand.ExecuteAsync(parameter).ConfigureAwait(_continueOnCapturedContext);
            }
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    /// <summary>
    /// Requests cancellation for a pending operation for this command, if any.
    /// </summary>
    public void Cancel()
    {
        try
        {
            _asyncRelayCommand.Cancel();
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    /// <summary>
    /// Executes the command asynchronously with the given parameter.
    /// </summary>
    /// <param name="parameter">The parameter to be passed to the command's logic.</param>
    public async Task ExecuteAsync(T? parameter)
    {
        try
        {
            if (!IsRunning)
            {
                // Typed overload; it uses the same running guard as the object overload.
                await _asyncRelayCommand.ExecuteAsync(parameter).ConfigureAwait(_continueOnCapturedContext);
            }
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    /// <summary>
    /// Determines whether the command can execute with given parameter.
    /// </summary>
    public bool CanExecute(object? parameter)
    {
        try
        {
            // Any exception from the predicate reaches the handler below.
            return _asyncRelayCommand.CanExecute(parameter);
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
            // A throwing predicate reports the command as not executable when a handler swallows
            // the error.
            return false;
        }
    }

    /// <summary>
    /// Executes the command with given parameter.
    /// </summary>
    public void Execute(object? parameter)
    {
        try
        {
            // Same guard as the async overloads; the run is started without awaiting it.
            if (!IsRunning)
            {
                _asyncRelayCommand.Execute(parameter);
            }
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    /// <summary>
    /// Notifies that the <see cref="CanExecute"/> property has changed.
    /// </summary>
    public void NotifyCanExecuteChanged()
    {
        try
        {
            _asyncRelayCommand.NotifyCanExecuteChanged();
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    /// <summary>
    /// Determines whether the command can execute with given parameter.
    /// </summary>
    /// <param name="parameter">The parameter to be passed to the command's logic.</param>
    public bool CanExecute(T? parameter)
    {
        try
        {
            return _asyncRelayCommand.CanExecute(parameter);
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
            return false;
        }
    }

    /// <summary>
    /// Executes the command with given parameter.
    /// </summary>
    /// <param name="parameter">The parameter to be passed to the command's logic.</param>
    public void Execute(T? parameter)
    {
        try
        {
            // Typed form of Execute with the same single-run guard.
            if (!IsRunning)
            {
                _asyncRelayCommand.Execute(parameter);
            }
        }
        catch (Exception exception)
        {
            TryHandleException(exception);
        }
    }

    private void TryHandleException(Exception e)
    {
        if (_onException is null)
        {
            // Rethrowing with "throw e" restarts the stack trace at this method.
            throw e;
        }
        else
        {
            // The handler receives the exception and nothing is rethrown.
            _onException(e);
        }
    }
}
