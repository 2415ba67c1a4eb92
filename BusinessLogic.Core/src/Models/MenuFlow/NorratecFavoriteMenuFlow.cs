/*
 * Builds an immutable favourite combo from either an API DTO or a cached copy, turning each combo
 * item into a NorratecFavoriteMenuFlowProduct so both sources give the same shape.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Cache;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.MenuFlow
{
    public class NorratecFavoriteMenuFlow
    {
        #region Properties

        public long FavoriteMenuFlowId { get; }

        public long MenuFlowId { get; }

        public IReadOnlyList<NorratecFavoriteMenuFlowProduct> FavoriteMenuFlowProducts { get; }

        #endregion

        #region Constructors

        public NorratecFavoriteMenuFlow(MemberFavouriteComboModel comboModel)
        {
            // On the API path a null item collection becomes an empty list, so
            // FavoriteMenuFlowProducts is never null here.
            FavoriteMenuFlowProducts = comboModel.MemberFavouriteComboItems?
                                           .Select(comboItemModel => new NorratecFavoriteMenuFlowProduct(comboItemModel))
                                           .ToReadOnlyList() ??
                                       Enumerable.Empty<NorratecFavoriteMenuFlowProduct>().ToReadOnlyList();
            FavoriteMenuFlowId = comboModel.Id;
            MenuFlowId = comboModel.MenuFlowId;
        }

        public NorratecFavoriteMenuFlow(CacheableNorratecFavoriteMenuFlow menuFlow)
        {
            // The cache path has no null guard: the cached product collection must be non-null, or
            // the Select call throws.
            FavoriteMenuFlowProducts = menuFlow.FavouriteMenuFlowProducts
                                           .Select(product => new NorratecFavoriteMenuFlowProduct(product))
                                           .ToReadOnlyList();
            FavoriteMenuFlowId = menuFlow.FavoriteMenuFlowId;
            MenuFlowId = menuFlow.MenuFlowId;
        }

        #endregion
    }
}
