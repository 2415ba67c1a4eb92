/*
 * Carries a single flag saying whether mobile push notifications are allowed.
 */
namespace ApiService.DTO.Member
{
    public class MobilePushNotificationsPermissionRequestModel
    {
        public bool IsAllowed { get; set; }
    }
}
