// Stand-in for the Android registrations of the services above: the app container imports this module ([RegisterModule(typeof(AndroidServicesModule))]) on a build without Android.
using ApiService.Core.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;
using StrongInject;

namespace AndroidServices;

/// <summary>
/// The services the app resolves from its StrongInject container (MitarelServiceProvider and
/// constructor injection) that only Android files implement. Single instances, as the phone has one
/// of each.
/// </summary>
[Register(typeof(AudioPlayer), Scope.SingleInstance, typeof(IAudioPlayer))]
[Register(typeof(StatusBarService), Scope.SingleInstance, typeof(IStatusBarService))]
[Register(typeof(DeviceSpecificService), Scope.SingleInstance, typeof(IDeviceSpecificService))]
[Register(typeof(ScreenService), Scope.SingleInstance, typeof(IScreenService))]
[Register(typeof(PlatformStoreService), Scope.SingleInstance, typeof(IPlatformStoreService))]
[Register(typeof(PlatformPayService), Scope.SingleInstance, typeof(IPlatformPayService))]
[Register(typeof(FacebookLoginService), typeof(IFacebookLoginService))]
[Register(typeof(AndroidPushNotificationService), Scope.SingleInstance, typeof(IAndroidPushNotificationService))]
[Register(typeof(NativeMessageHandlerProvider), Scope.SingleInstance, typeof(INativeMessageHandlerProvider))]
[Register(typeof(PlatformLogger), Scope.SingleInstance, typeof(IPlatformLogger))]
public class AndroidServicesModule
{
}
