using StrongInject;
using MITAREL.Analytics.Abstractions.Interfaces;

namespace MITAREL.Analytics;

/// <summary>
/// What a container that imports MitarelAnalyticsModule must build: the analytics service the
/// module hands on to Microsoft DI.
/// </summary>
public interface IMitarelAnalyticsContainer : IContainer<IMitarelAnalyticsService>
{
}
