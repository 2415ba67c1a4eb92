/*
 * Covers RouteService, which maps page types to routes and uses the type name when no route is
 * given, and SingleExecutionAsyncCommand. The command starts no new run while one is pending and
 * passes a failure to onException instead of throwing it.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Services;

namespace Tests.NORRATEC.Mvvm.Maui;

public class RouteAndCommandTests
{
    private sealed class ShellViewModel : IShellViewModelBase
    {
        public bool ViewModelCreatedCalled => true;
        public Task OnNavigatedAsync() => Task.CompletedTask;
        public void Cancel() { }
        public void CallViewModelCreated() { }
    }

    private sealed class HomePage : NorratecShellPage<ShellViewModel>;

    private sealed class OrderPage : NorratecShellPage<ShellViewModel>;

    [Fact]
    public void A_page_is_found_by_its_route_or_its_type_name()
    {
        var routes = new RouteService();
        routes.RegisterRoute<HomePage>("//Home");
        routes.RegisterRoute<OrderPage>();

        Assert.Equal("//Home", routes.GetRoute(typeof(HomePage)));
        Assert.Equal(nameof(OrderPage), routes.GetRoute(typeof(OrderPage)));
        // A type that was never registered has no route.
        Assert.Null(routes.GetRoute(typeof(RouteAndCommandTests)));
    }

    [Fact]
    public async Task A_single_execution_command_runs_once_at_a_time_and_hands_failures_on()
    {
        var release = new TaskCompletionSource();
        var runs = 0;
        var command = new SingleExecutionAsyncCommand(async () =>
        {
            runs++;
            await release.Task;
        });

        // The first call starts a run that blocks on release; the second Execute and the
        // ExecuteAsync arrive while it is pending and start nothing.
        command.Execute(null);
        command.Execute(null);
        // Awaiting this before release is set completes, so a call made while busy returns at once
        // rather than waiting for the running execution.
        await command.ExecuteAsync(null);
        release.SetResult();
        // ExecutionTask is the run that started first, and it ends once release is set.
        await command.ExecutionTask!;
        Assert.Equal(1, runs);

        Exception? failure = null;
        // The lambda throws when invoked, and the exception reaches onException instead of
        // escaping ExecuteAsync.
        var failing = new SingleExecutionAsyncCommand(() => throw new InvalidOperationException("boom"), onException: e => failure = e);
        await failing.ExecuteAsync(null);
        Assert.IsType<InvalidOperationException>(failure);
    }
}
