using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.MenuFlow;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Menu flow service.
    /// </summary>
    public interface IMenuFlowService
    {
        /// <summary>
        /// Gets the menu flow details request info.
        /// </summary>
        /// <returns>The menu flow details request info.</returns>
        /// <param name="menuFlowId">Menu flow identifier.</param>
        /// <param name="locationNo">Location no.</param>
        /// <param name="orderTypeId">Order type id.</param>
        GetRequestInfo<MenuFlowDetailsModel> GetMenuFlowDetailsRequestInfo(int menuFlowId, int locationNo, int? orderTypeId = null);

        /// <summary>
        /// Gets the menu flow details async.
        /// </summary>
        /// <returns>The menu flow details async.</returns>
        /// <param name="menuFlowId">Menu flow identifier.</param>
        /// <param name="locationNo">Location no.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="orderTypeId">Order type id.</param>
        Task<ServiceResult<MenuFlowDetailsModel>> GetMenuFlowDetailsAsync(int menuFlowId, int locationNo, CancellationToken cancellationToken, int? orderTypeId = null);
    }
}
