/*
 * Holds a cacheable copy of a favourite menu flow, built either from a NorratecFavoriteMenuFlow or
 * from a MemberFavouriteComboModel. Both constructors copy the two ids and turn each child item
 * into a CacheableNorratecFavoriteMenuFlowProduct, so either source produces the same cached
 * shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Models.MenuFlow;
using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecFavoriteMenuFlow : CacheableItem
    {
        public long FavoriteMenuFlowId { get; set; }

        public long MenuFlowId { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteMenuFlowProduct> FavouriteMenuFlowProducts { get; set; }

        public CacheableNorratecFavoriteMenuFlow(NorratecFavoriteMenuFlow menuFlow)
        {
            // Items are converted in source order, and a null product list makes Select throw.
            FavouriteMenuFlowProducts = menuFlow.FavoriteMenuFlowProducts
                .Select(product => new CacheableNorratecFavoriteMenuFlowProduct(product)).ToReadOnlyList();
            FavoriteMenuFlowId = menuFlow.FavoriteMenuFlowId;
            MenuFlowId = menuFlow.MenuFlowId;
        }

        public CacheableNorratecFavoriteMenuFlow(MemberFavouriteComboModel comboModel)
        {
            FavouriteMenuFlowProducts =
                comboModel.MemberFavouriteComboItems.Select(comboItemModel =>
                    new CacheableNorratecFavoriteMenuFlowProduct(comboItemModel)).ToReadOnlyList();
            // The combo's own Id becomes FavoriteMenuFlowId.
            FavoriteMenuFlowId = comboModel.Id;
            MenuFlowId = comboModel.MenuFlowId;
        }
        
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteMenuFlow()
        {
        }
    }
}
