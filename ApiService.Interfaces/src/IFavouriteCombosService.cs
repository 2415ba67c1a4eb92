/*
 * Saves, lists and deletes favourite combos with request-info builders and async ServiceResult
 * calls. Saving posts a whole MemberFavouriteComboModel and gets one back, while deletion takes
 * the favourite combo id and reports a bool.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IFavouriteCombosService
    {
        PostRequestInfo<MemberFavouriteComboModel> GetSetFavouriteComboRequestInfo(MemberFavouriteComboModel model);        
        GetRequestInfo<IEnumerable<MemberFavouriteComboModel>> GetFavoriteCombosRequestInfo(IEnumerable<long> menuFlowIds = null, int? locationNo = null);
        DeleteRequestInfo<bool> GetDeleteFavouriteComboRequestInfo(long favouriteComboId);

        Task<ServiceResult<MemberFavouriteComboModel>> SetFavouriteComboAsync(MemberFavouriteComboModel model);
        /// <summary>
        /// Both filters are optional and default to null, so they follow the required token.
        /// </summary>
        Task<ServiceResult<IEnumerable<MemberFavouriteComboModel>>> GetFavoriteCombosAsync(CancellationToken cancellationToken, IEnumerable<long> menuFlowIds = null, int? locationNo = null);
        Task<ServiceResult<bool>> DeleteFavouriteComboAsync(long favouriteComboId);
    }
}
