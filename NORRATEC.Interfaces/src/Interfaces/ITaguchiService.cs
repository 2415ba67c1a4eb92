using System.Threading.Tasks;
using NORRATEC.Interfaces.Models.TaguchiModels;

namespace NORRATEC.Interfaces;

/// <summary>
/// Sends app events to Taguchi for the subscribed e-mail; events are sent only once InitAsync has
/// succeeded.
/// </summary>
public interface ITaguchiService
{
    Task<bool> InitAsync(int organizationId, string domain, string subscribedEmail);

    Task LogAppOpenedEventAsync();

    Task LogPushNotificationOpenedEventAsync();

    Task LogEventAsync(TaguchiOpenedViewEventModel eventModel);

    Task LogEventAsync(TaguchiAbandonmentCartEventModel eventModel);

    Task LogEventAsync(TaguchiLocationViewOpenedEventModel eventModel);
}
