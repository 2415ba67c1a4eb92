/*
 * Builds the app's Shell from two tab bars and shows timed notification toasts. The constructor
 * adds a tab bar holding only the splash page first, then a main tab bar, so the splash bar is the
 * Shell's first item. The main bar has one page tab each for home, ordering, an optional rewards
 * page and the profile page, all made by GetTab. A last action tab for the bag binds its badge and
 * its command to ViewModel properties. ShowTemporaryNotificationToaster reuses one ToasterView and
 * animates it through a single shared timeline.
 */
using System;
using System.Collections.Generic;
using SolbeLio.CommonModule;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CommonModule.Interfaces;
using SolbeLio.CommonModule.ViewModels;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.Xamarin.Forms.CommonModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Components.ShellTabBar;
using SolbeLio.Xamarin.Forms.CoreModule.Pages;
using SolbeLio.Xamarin.Forms.CoreModule.TemplateSelector;
using SolbeLio.Xamarin.Forms.HomeModule.Pages;
using SolbeLio.Xamarin.Forms.OrderingModule.Pages;
using SolbeLio.Xamarin.Forms.ProfileModule.Pages;
using SolbeLio.Xamarin.Forms.RewardsModule.Pages;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule
{
    public partial class SolbeLioShell
    {
        #region Properties
        /// <summary>
        /// Notification toaster component.
        /// </summary>
        public ToasterView NotificationToasterView { get; } = new ToasterView();
        #endregion

        public SolbeLioShell()
        {
            InitializeComponent();

            // The toaster stays hidden until ShowTemporaryNotificationToaster makes it visible,
            // and that method hides it again when its animation ends.
            NotificationToasterView.IsVisible = false;

            AddSplashScreen();
            AddTabBar();
        }

        /// <summary>
        /// Display <see cref="SplashScreenPage"/> in shell tab bar. 
        /// </summary>
        private void AddSplashScreen()
        {
            // The route is the page type's name, so this tab can be reached by navigating to
            // nameof(SplashScreenPage).
            var splashTab = new ShellContent
            {
                ContentTemplate = new DataTemplate(typeof(SplashScreenPage)),
                Route = nameof(SplashScreenPage)
            };

            var tabBar = new TabBar();
            tabBar.Items.Add(splashTab);
            Items.Add(tabBar);
        }

        /// <summary>
        /// Add <see cref="SolbeLioShellTab"/> and <see cref="SolbeLioShellActionTab"/> into component's <see cref="ShellTabBar"/>.
        /// </summary>
        private void AddTabBar()
        {
            var tabBar = new TabBar();
            // Each tab's icon file names come from its title; for example, "Order" gives order.png
            // and order_selected.png.
            tabBar.Items.Add(GetTab("Home", nameof(HomePage), typeof(HomePage)));
            tabBar.Items.Add(GetTab("Order", nameof(OrderPage), typeof(OrderPage)));

            // The flag is read once, while the constructor runs. When it is false, the bar holds
            // three page tabs and no rewards tab.
            if (ViewModel.IsRewardsEnabled)
            {
                tabBar.Items.Add(GetTab("Rewards", nameof(RewardsPage), typeof(RewardsPage)));
            }
            tabBar.Items.Add(GetTab("Account", nameof(ProfilePage), typeof(ProfilePage)));

            var cartTab = new SolbeLioShellActionTab
            {
                Title = "Bag",
                Icon = "bag.png",
                SelectedIcon = "bag_selected.png",
                HasBadge = true
            };

            // These bindings use the names of ViewModel properties. The badge follows
            // CartItemsCount, and tapping the tab runs ShowCartPopupCommand. The tab holds no
            // ShellContent, so it opens no page of its own.
            cartTab.SetBinding(SolbeLioShellActionTab.BadgeValueProperty, nameof(ViewModel.CartItemsCount));
            cartTab.SetBinding(SolbeLioShellActionTab.CommandProperty, nameof(ViewModel.ShowCartPopupCommand));
            tabBar.Items.Add(cartTab);

            Items.Add(tabBar);
        }

        /// <summary>
        /// Generate template <see cref="SolbeLioShellTab"/>.
        /// </summary>
        /// <param name="title">Title of tab</param>
        /// <param name="route">Route of tab</param>
        /// <param name="type">Type to declare the DataTemplate</param>
        /// <returns></returns>
        private static SolbeLioShellTab GetTab(string title, string route, Type type)
        {
            // The tab holds one ShellContent. Its page is built from the given type through a
            // DataTemplate when the content is needed, not here.
            return new SolbeLioShellTab()
            {
                Title = title,
                Icon = $"{title.ToLower()}.png",
                SelectedIcon = $"{title.ToLower()}_selected.png",
                Items = { new ShellContent { ContentTemplate = new DataTemplate(type), Route = route } }
            };
        }

        /// <inheritdoc/>
        protected override IEnumerable<Type> GetTabViewModelsTypes()
        {
            // The list holds four types in a fixed order.
            return new List<Type>
            {
                typeof(SplashScreenViewModel),
                typeof(StoresViewModel),
                typeof(OrderViewModel),
                typeof(ProfileViewModel)
            };
        }

        #region Other methods
        /// <summary>
        /// Show notification toaster at the top of the screen.
        /// </summary>
        /// <param name="state">visual state in <see cref="ToasterState"/></param>
        /// <param name="message">Notification message</param>
        public void ShowTemporaryNotificationToaster(ToasterState state, string message)
        {
            NotificationToasterView.IsVisible = true;
            NotificationToasterView.Text = message;
            NotificationToasterView.State = state;

            // The timeline is 2500 ms. From 0 to 0.2 (the first 500 ms), the toast moves from its
            // current offset to -Height + 10 with a spring easing; for example, a height of 60
            // gives -50. It holds there until 0.8 (2000 ms), then moves back to 0 in the last 500
            // ms and is hidden.
            var animation = new Animation();
            animation.Add(0, 0.2, new Animation(v => NotificationToasterView.TranslationY = v, NotificationToasterView.TranslationY, (-NotificationToasterView.Height) + 10, Easing.SpringOut));
            animation.Add(0.8, 1, new Animation(v => NotificationToasterView.TranslationY = v, (-NotificationToasterView.Height) + 10, 0,
                finished: () =>
                {
                    NotificationToasterView.IsVisible = false;
                }));

            // The animation is committed on the shell under the name "ToasterAnimation" and runs
            // for 2500 ms in total.
            animation.Commit(this, "ToasterAnimation", length: 2500);
        }
        #endregion
    }
}
