/*
 * Navigation payload that passes a single past order to the screen showing it.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.ProfileModule.NavigationModels;

public struct PastOrdersNavigationModel
{
    public PastOrderModel PastOrder { get; }

    public PastOrdersNavigationModel(PastOrderModel pastOrder)
    {
        PastOrder = pastOrder;
    }
}
