/*
 * Builds a for-you section view model. It sorts tiles by DisplayIndex and attaches to each tile
 * the virtual brand whose Id equals the tile's VirtualLocationNo.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.LoyaltyApp;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.HomeModule.DesignModels;

public class ForYouSectionDesignModel
{
    public string? Title { get; }
    public string? Description { get; }
    public IEnumerable<ForYouSectionTileDesignModel> Tiles { get; }

    public ForYouSectionDesignModel(LoyaltyAppDashboardForYouSectionModel forYouSectionModel,
        IEnumerable<SolbeLioVirtualBrand>? virtualBrands)
    {
        Title = forYouSectionModel.CustomerFriendlyName;
        Description = forYouSectionModel.CustomerFriendlyDescription;
        // A null Tiles gives an empty sequence, and a null brand collection gives each tile a null
        // brand. The query stays deferred and reruns on every enumeration.
        Tiles = forYouSectionModel
            .Tiles?
            .OrderBy(tile => tile.DisplayIndex)
            .Select(tile => new ForYouSectionTileDesignModel(tile,
                virtualBrands?.FirstOrDefault(brand => brand.Id == tile.VirtualLocationNo))
            ) ?? Enumerable.Empty<ForYouSectionTileDesignModel>();
    }
}
