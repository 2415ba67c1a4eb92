using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.LoyaltyProductProgram;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Loyalty product program service.
    /// </summary>
    public interface ILoyaltyProductProgramService
    {
        /// <summary>
        /// Gets the loyalty product program by identifier request info.
        /// </summary>
        /// <returns>The loyalty product program by identifier request info.</returns>
        /// <param name="programId">Program identifier.</param>
        GetRequestInfo<LoyaltyProductProgramModel> GetLoyaltyProductProgramByIdRequestInfo(long programId);
        /// <summary>
        /// Gets the loyalty product program by identifier asynchronous.
        /// </summary>
        /// <returns>The loyalty product program by identifier asynchronous.</returns>
        /// <param name="programId">Program identifier.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<LoyaltyProductProgramModel>> GetLoyaltyProductProgramByIdAsync(long programId, CancellationToken cancellationToken);
    }
}
