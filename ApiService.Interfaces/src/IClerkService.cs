/*
 * Reads clerks, either one by long id or the current user's ClerkAuthData, each as a GET
 * request-info builder and a cancellable async call returning ServiceResult.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IClerkService
    {
        GetRequestInfo<ClerkModel> GetClerkRequestInfo(long id);
        GetRequestInfo<ClerkAuthData> GetCurrentUserRequestInfo();

        Task<ServiceResult<ClerkModel>> GetClerkAsync(long id, CancellationToken cancellationToken);
        Task<ServiceResult<ClerkAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken);
    }
}
