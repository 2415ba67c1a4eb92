/*
 * Builds the app's Shell. It adds a one-page splash TabBar first and then the main TabBar, and
 * drops the splash entry after the first navigation away from the splash page. Tab titles, icons
 * and routes come from fixed strings, and the Rewards tab is added only when the view model
 * enables rewards. A Bag action tab is bound by name to the cart count and cart command. A toaster
 * view is kept for temporary messages.
 */
using NORRATEC.Mvvm.Maui.BaseObjects;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CommonModule.Enums;
using SolbeLio.Maui.CoreModule.Components.ShellTabBar;
using SolbeLio.Maui.CoreModule.Pages;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.HomeModule.Pages;
using SolbeLio.Maui.OrderingModule.Pages;
using SolbeLio.Maui.ProfileModule.Pages;
using SolbeLio.Maui.RewardsModule.Pages;
using System.Runtime.CompilerServices;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.CoreModule;

public partial class SolbeLioShell : NorratecShell<SolbeLioShellViewModel>
{
    /// <summary>
    /// Holds the splash TabBar only until navigation leaves the splash page, then set to null.
    /// </summary>
    private TabBar? _splashTabBar;

    /// <summary>
    /// Used to show temporary toaster messages.
    /// </summary>
    public ToasterView NotificationToasterView { get; } = new();

    public SolbeLioShell()
    {
        InitializeComponent();

        NotificationToasterView.IsVisible = false;
        // The splash TabBar is added before the main one, so it is the first Shell item.
        AddSplashScreen();
        // Reads ViewModel.IsRewardsEnabled, so the view model must already be available when the
        // constructor runs.
        AddTabBar();
    }

    protected override void OnNavigated(ShellNavigatedEventArgs args)
    {
        base.OnNavigated(args);

        // Previous is null on the first navigation, so the ?? false keeps the splash entry in
        // place until a navigation actually comes from a location containing SplashScreenPage.
        if (args.Previous?.Location.ToString().Contains(nameof(SplashScreenPage)) ?? false)
        {
            Items.Remove(_splashTabBar);
            _splashTabBar = null;
        }
    }

    private void AddSplashScreen()
    {
        _splashTabBar = new TabBar
        {
            Items =
            {
                new ShellContent
                {
                    ContentTemplate = new DataTemplate(typeof(SplashScreenPage)),
                    Route = nameof(SplashScreenPage)
                }
            }
        };

        Items.Add(_splashTabBar);
    }

    private void AddTabBar()
    {
        var tabBar = new TabBar
        {
            Items =
            {
                GetTab("Home", "HomePage", typeof(HomePage)),
                GetTab("Order", "OrderPage", typeof(OrderPage))
            }
        };

        // Tab order is Home, Order, Rewards if enabled, Account and then Bag. The route
        // registration in SolbeLioShellViewModel uses the same flag, so the two stay in step.
        if (ViewModel.IsRewardsEnabled)
        {
            tabBar.Items.Add(GetTab("Rewards", "RewardsPage", typeof(RewardsPage)));
        }

        tabBar.Items.Add(GetTab("Account", "ProfilePage", typeof(ProfilePage)));
        tabBar.Items.Add(GetActionTab());

        Items.Add(tabBar);
    }

    private static SolbeLioShellActionTab GetActionTab()
    {
        var actionTab = new SolbeLioShellActionTab
        {
            Title = "Bag",
            Icon = "bag.png",
            SelectedIcon = "bag_selected.png",
            HasBadge = true
        };

        // The binding paths are relative to the tab's binding context, so they resolve only where
        // that context exposes CartItemsCount and ShowCartPopupCommand.
        actionTab.SetBinding(SolbeLioShellActionTab.BadgeValueProperty, nameof(ViewModel.CartItemsCount));
        actionTab.SetBinding(SolbeLioShellActionTab.CommandProperty, nameof(ViewModel.ShowCartPopupCommand));

        return actionTab;
    }

    /// <summary>
    /// Icon file names come from the lowercased title, so "Home" gives home.png and
    /// home_selected.png, and "Account" gives account.png even though its route is ProfilePage.
    /// </summary>
    private static SolbeLioShellTab GetTab(string title, string route, Type type)
    {
        return new SolbeLioShellTab
        {
            Title = title,
            Icon = $"{title.ToLower()}.png",
            SelectedIcon = $"{title.ToLower()}_selected.png",
            Route = route,
            Items =
            {
                new ShellContent
                {
                    ContentTemplate = new DataTemplate(type)
                }
            }
        };
    }

    /// <summary>
    /// The list is fixed and does not depend on IsRewardsEnabled.
    /// </summary>
    protected override IEnumerable<Type> GetTabViewModelsTypes()
    {
        var baseTypesList = new List<Type>
        {
            typeof(SplashScreenViewModel),
            typeof(StoresViewModel),
            typeof(OrderViewModel),
            typeof(ProfileViewModel)
        };

        return baseTypesList;
    }

    public void ShowTemporaryNotificationToaster(ToasterState state, string messageTitle, string messageDescription)
    {
        // The toaster is hidden at construction and becomes visible only through Show.
        NotificationToasterView.Show(state, messageTitle, messageDescription);
    }
}
