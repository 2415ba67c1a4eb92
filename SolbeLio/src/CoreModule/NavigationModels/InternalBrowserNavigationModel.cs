/*
 * Immutable arguments for navigating to the internal browser: a URL, a header and optional
 * close-popup redirect URLs. ClosePopupRedirectUrls stays null when it is omitted, so readers must
 * handle null.
 */
using System.Collections.Generic;

namespace SolbeLio.CoreModule.NavigationModels;

public readonly struct InternalBrowserNavigationModel
{
    public string Url { get; }
    public string Header { get; }
    public IEnumerable<string> ClosePopupRedirectUrls { get; }

    public InternalBrowserNavigationModel(string url, string header, IEnumerable<string> closePopupRedirectUrls = null)
    {
        Url = url;
        Header = header;
        ClosePopupRedirectUrls = closePopupRedirectUrls;
    }
}
