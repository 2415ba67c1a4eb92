using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace MITAREL.Common.Implementations;

/// <summary>
/// Answers from the device helper; how the user is told of a missing connection is up to the app.
/// </summary>
public abstract class MitarelInternetConnectionHelper : IMitarelInternetConnectionHelper
{
    private readonly IDeviceHelper _deviceHelper;
    private readonly IAsyncHelper _asyncHelper;

    protected MitarelInternetConnectionHelper(IDeviceHelper deviceHelper, IAsyncHelper asyncHelper)
    {
        _deviceHelper = deviceHelper;
        _asyncHelper = asyncHelper;
    }

    public bool HasInternet(bool notifyLackOfInternet)
    {
        var hasInternet = _deviceHelper.HasInternet;
        if (!hasInternet && notifyLackOfInternet)
        {
            _asyncHelper.FireTaskAndForget(OnLackOfInternetAsync);
        }

        return hasInternet;
    }

    protected abstract Task OnLackOfInternetAsync();
}
