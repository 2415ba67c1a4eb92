using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Common.Implementations;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Utilities;
using MITAREL.Logging;
using MITAREL.Logging.Abstractions;
using MITAREL.Logging.Abstractions.Interfaces;
using StrongInject;

namespace MITAREL.Common;

/// <summary>
/// The maker's common services every app shares: one async helper, one dispatcher, one logger and one logging
/// configuration for the whole app, and the device helper.
/// </summary>
[Register(typeof(AsyncHelper), Scope.SingleInstance, typeof(IAsyncHelper))]
[Register(typeof(MitarelLogger), Scope.SingleInstance, typeof(IMitarelLogger))]
[Register(typeof(LoggingConfiguration), Scope.SingleInstance, typeof(ILoggingConfiguration))]
[Register(typeof(MitarelDispatcher), Scope.SingleInstance, typeof(IMitarelDispatcher))]
[Register(typeof(DeviceHelper), typeof(IDeviceHelper))]
public class MitarelCommonModule
{
}
