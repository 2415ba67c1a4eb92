/*
 * Readonly navigation input carrying a call-out tile struct, which is copied by value.
 */
using SolbeLio.HomeModule.DesignModels;

namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct CallOutNavigationModel
{
    public DashboardCallOutSectionTileDesignModel CallOutSectionTile { get; }
    public CallOutNavigationModel(DashboardCallOutSectionTileDesignModel callOutSectionTile)
    {
        CallOutSectionTile = callOutSectionTile;
    }
}
