/*
 * Session recovery contract: refresh token path plus expired and unauthorized session handlers.
 */
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces
{
    public interface ISessionService
    {
        string RefreshTokenPath { get; }

        Task<bool> HandleSessionExpiredAsync();

        Task<bool> HandleUnauthorizedAsync();
    }
}
