namespace MITAREL.Common.Abstractions.Interfaces;

public interface IMitarelInternetConnectionHelper
{
    /// <summary>
    /// Tells whether the device can reach the internet; when it cannot and notifyLackOfInternet is
    /// set, the user is told so in the background.
    /// </summary>
    bool HasInternet(bool notifyLackOfInternet);
}
