using System;
using NORRATEC.Interfaces;

namespace NORRATEC.Common;

/// <summary>
/// Settings of the running app instance; the platform sets the analytics flags once it has
/// started each provider.
/// </summary>
public class AppInstanceSettings : IAppInstanceSettings
{
    /// <summary>
    /// The same as HttpClient's own default timeout.
    /// </summary>
    public TimeSpan RequestHandlerTimeout { get; } = TimeSpan.FromSeconds(100);

    public bool IsFirebaseAnalyticsInitialized { get; set; }

    public bool IsFacebookAnalyticsInitialized { get; set; }
}
