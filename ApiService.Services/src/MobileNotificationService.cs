/*
 * Builds and sends the requests that clear a member's push-notification tracking and set whether a
 * member or a clerk allows push notifications. Each Get...RequestInfo method only composes a URL
 * under BaseUrl and an optional body. The matching async method passes that description to the
 * inherited request handler and returns its ServiceResult. No state is kept between calls.
 */
using System.Threading.Tasks;
using ApiService.Core.Models;
using ApiService.DTO.Member;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using Flurl;
using ApiService.Services.Base;

namespace ApiService.Services
{
    //NOTE: This service is responsible for updating push notification (mobile devices) tracking and permission settings 
    public class MobileNotificationService : TaskApiServiceBase, IMobileNotificationService
    {
        /// <summary>
        /// The member URL and the clerk URL both end in this segment, so changing it changes both
        /// endpoints.
        /// </summary>
        private const string UpdateMobilePushNotificationsPermission = "updateMobilePushNotificationsPermission";

        public MobileNotificationService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler,
            appAuthModel)
        {
        }

        /// <summary>
        /// Builds a DELETE with no body. The memberId goes both into the path and into a memberId
        /// query parameter, for example 42 gives mobileNotifications/push/tracking/42?memberId=42.
        /// </summary>
        public DeleteRequestInfo<bool> GetClearPushNotificationTrackingRequestInfo(long memberId)
        {
            var url = BaseUrl.AppendPathSegments("mobileNotifications", "push", "tracking", memberId).SetQueryParam("memberId", memberId, NullValueHandling.Ignore);
            return new DeleteRequestInfo<bool>(url, null);
        }

        /// <summary>
        /// No member id is taken here. The path uses the literal segment my, giving
        /// members/my/updateMobilePushNotificationsPermission, and the body carries only IsAllowed.
        /// </summary>
        public PutRequestInfo<bool> GetUpdateMemberPushNotificationPermissionRequestInfo(bool isAllowed)
        {
            var url = BaseUrl.AppendPathSegments("members", "my", UpdateMobilePushNotificationsPermission);
            return new PutRequestInfo<bool>(url, new MobilePushNotificationsPermissionRequestModel()
            {
                IsAllowed = isAllowed
            });
        }

        /// <summary>
        /// Same body as the member variant, but the clerk is named by id in the path:
        /// clerks/{clerkId}/updateMobilePushNotificationsPermission.
        /// </summary>
        public PutRequestInfo<bool> GetUpdateClerkPushNotificationPermissionRequestInfo(long clerkId, bool isAllowed)
        {
            var url = BaseUrl.AppendPathSegments("clerks", clerkId, UpdateMobilePushNotificationsPermission);
            return new PutRequestInfo<bool>(url, new MobilePushNotificationsPermissionRequestModel()
            {
                IsAllowed = isAllowed
            });
        }

        /// <summary>
        /// This and the next two methods take no cancellation token and add no logic of their own.
        /// The handler's result is returned unchanged.
        /// </summary>
        public async Task<ServiceResult<bool>> ClearPushNotificationTrackingAsync(long memberId)
        {
            return await _requestHandler.ExecuteAsync<bool>(GetClearPushNotificationTrackingRequestInfo(memberId));
        }

        public async Task<ServiceResult<bool>> UpdateMemberPushNotificationPermissionAsync(bool isAllowed)
        {
            return await _requestHandler.ExecuteAsync<bool>(GetUpdateMemberPushNotificationPermissionRequestInfo(isAllowed));
        }

        public async Task<ServiceResult<bool>> UpdateClerkPushNotificationPermissionAsync(long clerkId, bool isAllowed)
        {
            return await _requestHandler.ExecuteAsync<bool>(GetUpdateClerkPushNotificationPermissionRequestInfo(clerkId, isAllowed));
        }

    }
}
