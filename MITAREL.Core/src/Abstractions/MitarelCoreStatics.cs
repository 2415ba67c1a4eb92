using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Utilities;
using MITAREL.DependencyInjection.Abstractions.Basics;

namespace MITAREL.Core.Abstractions;

/// <summary>
/// Services for code that cannot take them through its constructor: taken from the service
/// provider once it is set, else a shared default.
/// </summary>
public abstract class MitarelCoreStatics : StaticsBase
{
    private static readonly Lazy<IAsyncHelper> DefaultAsyncHelper = new(() => new AsyncHelper());

    private static readonly Lazy<IMitarelDispatcher> DefaultDispatcher = new(() => new MitarelDispatcher());

    public static IAsyncHelper AsyncHelper => Get<IAsyncHelper>(null, () => DefaultAsyncHelper.Value);

    public static IMitarelDispatcher Dispatcher => Get<IMitarelDispatcher>(null, () => DefaultDispatcher.Value);
}
