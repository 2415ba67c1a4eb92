/*
 * Passes a refreshed Firebase instance token to the shared base service, together with the
 * push-notification handler and the current member's id. The handler and member logic are resolved
 * from the service provider on every refresh.
 */
using Android.App;
using Android.Runtime;
using BusinessLogic.Interfaces;
using NORRATEC.Android.Shared.Services;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Interfaces;
using LocalStorageService.DTO.Member;

namespace LorbeBex.Droid.Services
{
    [Service(Exported = true), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class IxdaDorFirebaseInstanceService: NorratecFirebaseInstanceService
    {
        public override void OnTokenRefresh()
        {
            var _pushNotificationsHandler = ServiceProvider.ResolveService<IPushNotificationsHandler>();
            var memberBusLogic = ServiceProvider.ResolveService<IMemberBusinessLogic>();
            var member = memberBusLogic.GetCurrentMember();
            // With no current member there is no id to register, so the refresh is skipped.
            if (member != null)
            {
                base.OnTokenRefresh(_pushNotificationsHandler, member.MemberId);
            }
            
        }
    }
}
