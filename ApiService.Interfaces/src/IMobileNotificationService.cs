using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;


namespace ApiService.Interfaces
{
    /// <summary>
    /// Mobile notification service interface.
    /// </summary>
    public interface IMobileNotificationService
    {
        /// <summary>
        /// Gets the clear push notification tracking request info.
        /// </summary>
        /// <returns>The clear push notification tracking request info.</returns>
        /// <param name="memberId">Member id.</param>
        DeleteRequestInfo<bool> GetClearPushNotificationTrackingRequestInfo(long memberId);
        /// <summary>
        /// Clears the push notification tracking asynchronous.
        /// </summary>
        /// <returns>The push notification tracking asynchronous.</returns>
        /// <param name="memberId">Member id.</param>
        Task<ServiceResult<bool>> ClearPushNotificationTrackingAsync(long memberId);

        /// <summary>
        /// Gets the update member push notification permission request info.
        /// </summary>
        /// <returns>The update member push notification permission request info.</returns>
        /// <param name="isAllowed">Is allowed.</param>
        PutRequestInfo<bool> GetUpdateMemberPushNotificationPermissionRequestInfo(bool isAllowed);

        /// <summary>
        /// Updates the member push notification permission asynchronous.
        /// </summary>
        /// <returns>The member push notification permission asynchronous.</returns>
        /// <param name="isAllowed">Is allowed.</param>
        Task<ServiceResult<bool>> UpdateMemberPushNotificationPermissionAsync(bool isAllowed);

        /// <summary>
        /// Gets the update clerk push notification permission request info.
        /// </summary>
        /// <returns>The update clerk push notification permission request info.</returns>
        /// <param name="clerkId">Clerk identifier.</param>
        /// <param name="isAllowed">Is allowed.</param>
        PutRequestInfo<bool> GetUpdateClerkPushNotificationPermissionRequestInfo(long clerkId, bool isAllowed);

        /// <summary>
        /// Updates the clerk push notification permission asynchronous.
        /// </summary>
        /// <returns>The clerk push notification permission asynchronous.</returns>
        /// <param name="clerkId">Clerk identifier.</param>
        /// <param name="isAllowed">Is allowed.</param>
        Task<ServiceResult<bool>> UpdateClerkPushNotificationPermissionAsync(long clerkId, bool isAllowed);
    }
}
