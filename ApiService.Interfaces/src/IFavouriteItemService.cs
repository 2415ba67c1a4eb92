/*
 * Saves, lists and deletes favourite items in the same shape as the combo service. It uses a
 * POSTed MemberFavouriteItemModel, a GET filtered by optional PLU values and location, and a
 * DELETE by favourite item id that returns a bool.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IFavouriteItemService
    {
        PostRequestInfo<MemberFavouriteItemModel> GetSetFavouriteItemRequestInfo(MemberFavouriteItemModel model);
        GetRequestInfo<IEnumerable<MemberFavouriteItemModel>> GetFavoriteItemsRequestInfo(IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null);
        DeleteRequestInfo<bool> GetDeleteFavouriteItemRequestInfo(long favouriteItemId);

        Task<ServiceResult<MemberFavouriteItemModel>> SetFavouriteItemAsync(MemberFavouriteItemModel model);
        /// <summary>
        /// When no filters are given, both arguments are null, and the required token must precede
        /// them because optional parameters come last.
        /// </summary>
        Task<ServiceResult<IEnumerable<MemberFavouriteItemModel>>> GetFavoriteItemsAsync(CancellationToken cancellationToken, IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null);
        Task<ServiceResult<bool>> DeleteFavouriteItemAsync(long favouriteItemId);
    }
}
