// Stand-in for Mopups: the one popup navigation of the app.
using Mopups.Interfaces;

namespace Mopups.Services;

public static class MopupService
{
    public static IPopupNavigation Instance { get; } = new PopupNavigation();
}
