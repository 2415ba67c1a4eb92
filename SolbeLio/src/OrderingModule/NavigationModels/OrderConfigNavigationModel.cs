/*
 * Navigation input for order configuration, with an optional preselected location and an optional
 * order type id. The id defaults to null when omitted.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct OrderConfigNavigationModel
{
    public SolbeLioLocationModel? PreselectedLocation { get; }
    public int? PreselectedOrderTypeId { get; }


    public OrderConfigNavigationModel(SolbeLioLocationModel? preselectedLocation, int? preselectedOrderTypeId = null)
    {
        PreselectedOrderTypeId = preselectedOrderTypeId;
        PreselectedLocation    = preselectedLocation;
    }
}
