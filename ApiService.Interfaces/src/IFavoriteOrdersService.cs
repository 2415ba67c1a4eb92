/*
 * Lists, marks and unmarks a member's favourite online orders, each through a request-info builder
 * and a matching async ServiceResult call. Marking and removal are both keyed by the online order
 * id.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteOrders;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IFavoriteOrdersService
    {
        GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>> GetFavoriteOrdersRequestInfo(int? locationNo = null);
        PostRequestInfo<MemberFavouriteOrderModel> GetSetFavouriteOnlineOrderRequestInfo(long onlineOrderId);
        DeleteRequestInfo<bool> GetDeleteFavouriteOnlineOrderRequestInfo(long onlineOrderId);

        /// <summary>
        /// The token comes first because C# requires the optional locationNo filter to follow all
        /// required parameters.
        /// </summary>
        Task<ServiceResult<IEnumerable<MemberFavouriteOrderModel>>> GetFavoriteOrdersAsync(CancellationToken cancellationToken, int? locationNo = null);
        Task<ServiceResult<MemberFavouriteOrderModel>> SetFavouriteOnlineOrderAsync(long onlineOrderId);
        Task<ServiceResult<bool>> DeleteFavouriteOnlineOrderAsync(long onlineOrderId);
    }
}
