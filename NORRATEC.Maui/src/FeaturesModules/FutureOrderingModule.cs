using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services.FutureOrdering;
using StrongInject;

namespace NORRATEC.Maui.FeaturesModules;

/// <summary>
/// Optional feature module: a container includes it when the brand orders ahead (pick-up times on
/// later days).
/// </summary>
[Register(typeof(FutureOrderingBusinessLogic), typeof(IFutureOrderingBusinessLogic))]
public class FutureOrderingModule
{
}
