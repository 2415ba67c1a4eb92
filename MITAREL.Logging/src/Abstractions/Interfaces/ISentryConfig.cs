namespace MITAREL.Logging.Abstractions.Interfaces;

/// <summary>
/// The brand's Sentry settings: where errors are sent and how they are tagged.
/// </summary>
public interface ISentryConfig
{
    string SentryDsn { get; }

    /// <summary>
    /// The environment events are tagged with; empty keeps Sentry's default.
    /// </summary>
    string EnvironmentId { get; }

    bool AttachScreenshot { get; }
}
