/*
 * Exposes one LoyaltyAppModel through a Task, an IObservable and a wait call, each taking a
 * cancellation token and a forceRefresh flag that defaults to false.
 */
using ApiService.DTO.LoyaltyApp;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface ILoyaltyAppAssignment
    {
        Task<LoyaltyAppModel> GetLoyaltyAppAsync(
            CancellationToken cancellationToken,
            bool forceRefresh = false);

        IObservable<LoyaltyAppModel> GetLoyaltyAppObservable(
            CancellationToken cancellationToken,
            bool forceRefresh = false);

        Task<LoyaltyAppModel> WaitForLoyaltyAppAsync(
            CancellationToken cancellationToken,
            bool forceRefresh = false);
    }
}
