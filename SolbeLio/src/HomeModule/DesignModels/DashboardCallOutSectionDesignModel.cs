/*
 * Maps a dashboard call-out section DTO into a title, a description and tile view models for
 * display.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.CallOut;

namespace SolbeLio.HomeModule.DesignModels;

public class DashboardCallOutSectionDesignModel
{
    public string? Title { get; }
    public string? Description { get; }
    public IEnumerable<DashboardCallOutSectionTileDesignModel> Tiles { get; }

    public DashboardCallOutSectionDesignModel(LoyaltyAppDashboardCalloutSectionModel model)
    {
        Title = model.CustomerFriendlyName;
        Description = model.CustomerFriendlyDescription;
        // Select is lazy, so each enumeration of Tiles builds fresh tile structs from model.Tiles.
        Tiles = model.Tiles.Select(tile => new DashboardCallOutSectionTileDesignModel(tile));
    }

}
