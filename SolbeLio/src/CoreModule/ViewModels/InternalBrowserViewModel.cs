/*
 * Shows a web page inside a popup and closes the popup when navigation reaches a configured
 * prefix. InitializeAsync stores the address, header and prefixes, and the view reports each
 * navigation to OnNavigating.
 */
using SolbeLio.CoreModule.NavigationModels;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace SolbeLio.CoreModule.ViewModels;

public class InternalBrowserViewModel : NorratecPopupViewModelBase, IInitializeWith<InternalBrowserNavigationModel>
{
    private IEnumerable<string> _closePopupRedirectUrls;

    private string _url;
    private string _header;

    public string Url
    {
        get => _url;
        private set => SetProperty(ref _url, value);
    }

    public string Header
    {
        get => _header;
        private set => SetProperty(ref _header, value);
    }

    public InternalBrowserViewModel(IAppNavigationService navigationService, IPopupService popupService)
        : base(navigationService, popupService)
    {
    }

    public Task InitializeAsync(InternalBrowserNavigationModel navigationData)
    {
        Url = navigationData.Url;
        Header = navigationData.Header;

        // A missing prefix list becomes empty, so OnNavigating never throws on null and simply
        // never closes the popup.
        _closePopupRedirectUrls = navigationData.ClosePopupRedirectUrls ?? [];

        return Task.CompletedTask;
    }

    public void OnNavigating(string url)
    {
        // Navigation events that arrive after closing has begun are ignored, so ClosePopup is not
        // requested twice.
        if (IsPopupClosing || string.IsNullOrEmpty(url))
        {
            return;
        }

        // The match is a case-insensitive prefix test, so extra path or query text after a
        // configured prefix still counts as a match.
        if (_closePopupRedirectUrls.Any(redirectUrl => url.StartsWith(redirectUrl, StringComparison.OrdinalIgnoreCase)))
        {
            ClosePopup();
        }
    }
}
