using System;

namespace NORRATEC.Interfaces;

/// <summary>
/// Settings of the running app: how long an API request may take, and which analytics providers
/// the platform has started.
/// </summary>
public interface IAppInstanceSettings
{
    TimeSpan RequestHandlerTimeout { get; }

    bool IsFirebaseAnalyticsInitialized { get; set; }

    bool IsFacebookAnalyticsInitialized { get; set; }
}
