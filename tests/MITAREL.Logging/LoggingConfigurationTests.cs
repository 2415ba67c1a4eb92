/*
 * Tests which logging options LoggingConfiguration turns on from the forceLogging and
 * isDebuggerAttached flags.
 */
using MITAREL.Logging.Abstractions;
using MITAREL.Logging.Abstractions.Enums;

namespace Tests.MITAREL.Logging;

public class LoggingConfigurationTests
{
    [Fact]
    public void Release_build_without_force_reports_to_sentry_and_logs_no_responses()
    {
        var configuration = new LoggingConfiguration(forceLogging: false, isDebuggerAttached: false);

        Assert.True(configuration.HasOption(LoggingOptions.Sentry));
        Assert.False(configuration.HasOption(LoggingOptions.Response));
    }

    [Fact]
    public void Forced_logging_logs_responses_and_debugging_turns_sentry_off()
    {
        // Arguments are forceLogging then isDebuggerAttached. Forcing alone turns on response-body
        // logging.
        Assert.True(new LoggingConfiguration(true, false).HasOption(LoggingOptions.ResponseBody));
        var debugging = new LoggingConfiguration(false, true);
        Assert.True(debugging.HasOption(LoggingOptions.ResponseHeader));
        // An attached debugger turns on response-header logging and turns off the Sentry option.
        Assert.False(debugging.HasOption(LoggingOptions.Sentry));
    }
}
