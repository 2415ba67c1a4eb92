/*
 * Cached location that adds the location's virtual locations to what the CacheableLocationModel
 * base stores; base(location) runs before VirtualLocations is filled from GetVirtualLocations.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Location;
using BusinessLogic.Core.Cache;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheableSolbeLioLocationModel : CacheableLocationModel
{
    public IEnumerable<VirtualLocationBusinessModel> VirtualLocations { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableSolbeLioLocationModel()
    {
    }

    public CacheableSolbeLioLocationModel(SolbeLioLocationModel location)
        : base(location)
    {
        VirtualLocations = location.GetVirtualLocations();
    }
}
