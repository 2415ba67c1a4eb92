/*
 * Readonly navigation input carrying the latest past order.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct LatestOrderNavigationModel
{
    public PastOrderModel LatestOrder { get; }

    public LatestOrderNavigationModel(PastOrderModel latestOrder)
    {
        LatestOrder = latestOrder;
    }
}
