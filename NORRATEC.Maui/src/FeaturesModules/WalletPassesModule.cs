using NORRATEC.Interfaces;
using NORRATEC.Services.Maui;
using StrongInject;

namespace NORRATEC.Maui.FeaturesModules;

/// <summary>
/// Optional feature module: a container includes it when the member card can be added to the
/// phone's wallet.
/// </summary>
[Register(typeof(PlatformWalletPassService), typeof(IPlatformWalletPassService))]
public class WalletPassesModule
{
}
