/*
 * Copies a call-out tile DTO's texts into a struct and picks its list and detail image URLs by
 * image type.
 */
using System;
using System.Linq;
using ApiService.DTO.CallOut;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;

namespace SolbeLio.HomeModule.DesignModels;

public struct DashboardCallOutSectionTileDesignModel
{
    public string? PreHeader { get; }
    public string? Header { get; }
    public string? Description { get; }
    public Uri? TileImage { get; }
    public Uri? DetailsImage { get; }

    public DashboardCallOutSectionTileDesignModel(LoyaltyAppDashboardCalloutSectionTileModel model)
    {
        PreHeader = model.CustomerFriendlyPreHeader;
        Header = model.CustomerFriendlyHeader;
        Description = model.CustomerFriendlyDescription;
        // The first image of each type wins. When none matches, FirstOrDefault yields null and ?.
        // leaves the URL null.
        TileImage = model.Images.FirstOrDefault(image => image.ImageType == ImageType.ForList)?.ImageUrl;
        DetailsImage = model.Images.FirstOrDefault(image => image.ImageType == ImageType.ForDetails)?.ImageUrl;
    }

}
