using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.Xamarin.Forms.CoreModule.ExtensionsMethods;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("OrderingModule/Components/OrderPage/MasterPageContent.xaml")]
    public partial class MasterPageContent : ContentView
    {
        #region PROPERTIES

        #region FAVOURITES
        /// <summary>
        /// Gets or sets the favourites collection that will be shown in the Favourites collection.
        /// </summary>
        public IEnumerable<BusinessLogic.Core.Interfaces.INorratecCartItem> Favourites
        {
            get => (IEnumerable<BusinessLogic.Core.Interfaces.INorratecCartItem>)GetValue(FavouritesProperty);
            set => SetValue(FavouritesProperty, value);
        }
        #endregion


        #region RECOMMENDED PRODUCTS

        /// <summary>
        /// Gets or sets the recommended products that will be shown.
        /// </summary>
        public RecommendedProductsDesignModel RecommendedProducts
        {
            get => (RecommendedProductsDesignModel)GetValue(RecommendedProductsProperty);
            set => SetValue(RecommendedProductsProperty, value);
        }
        #endregion


        #region ONLINE MENUS
        public ConcurrentObservableList<OnlineMenuModel>? OnlineMenus
        {
            get => (ConcurrentObservableList<OnlineMenuModel>?)GetValue(OnlineMenusProperty);
            set => SetValue(OnlineMenusProperty, value);
        }
        #endregion


        #region ONLINE MENU GROUPS
        public ConcurrentObservableList<OnlineMenuGroupModel>? OnlineMenuGroups
        {
            get => (ConcurrentObservableList<OnlineMenuGroupModel>?)GetValue(OnlineMenuGroupsProperty);
            set => SetValue(OnlineMenuGroupsProperty, value);
        }
        #endregion


        #region SHOW MENU ITEM COMMAND
        /// <summary>
        /// Gets or sets the command to be called when an <see cref="NorratecMenuItem"/> is selected.
        /// </summary>
        public ICommand ShowMenuItemCommand
        {
            get => (ICommand)GetValue(ShowMenuItemCommandProperty);
            set => SetValue(ShowMenuItemCommandProperty, value);
        }
        #endregion


        #region SHOW RECOMMENDED PRODUCTS COMMAND
        /// <summary>
        /// Gets or sets the command to be called when the recommended 
        /// Products is selected.</summary>
        public ICommand ShowRecommendedProductsCommand
        {
            get => (ICommand)GetValue(ShowRecommendedProductsCommandProperty);
            set => SetValue(ShowRecommendedProductsCommandProperty, value);
        }
        #endregion


        #region REGULAR ONLINE MENU CATEGORY TAPPED COMMAND
        /// <summary>
        /// Gets or sets the command to be called When Regular Online Menu Category tapped.
        /// </summary>
        public ICommand RegularOnlineMenuCategoryTappedCommand
        {
            get => (ICommand)GetValue(RegularOnlineMenuCategoryTappedCommandProperty);
            set => SetValue(RegularOnlineMenuCategoryTappedCommandProperty, value);
        }
        #endregion


        #region REGULAR ONLINE MENU SEE ALL COMMAND
        /// <summary>
        /// Gets or sets the command to be called when 'See All' button of a 
        /// regular online menu is tapped.
        /// </summary>
        public ICommand RegularOnlineMenuSeeAllCommand
        {
            get => (ICommand)GetValue(RegularOnlineMenuSeeAllCommandProperty);
            set => SetValue(RegularOnlineMenuSeeAllCommandProperty, value);
        }
        #endregion



        #region VIRTUAL ONLINE MENU PAGE SELECTED COMMAND
        /// <summary>
        /// Gets or sets the command to be called when a brand is selected.
        /// </summary>
        public ICommand VirtualOnlineMenuPageSelectedCommand
        {
            get => (ICommand)GetValue(VirtualOnlineMenuPageSelectedCommandProperty);
            set => SetValue(VirtualOnlineMenuPageSelectedCommandProperty, value);
        }
        #endregion


        #region VIRTUAL ONLINE MENU SEE ALL COMMAND
        /// <summary>
        /// Gets or sets the command to be called when 'See All' button of a 
        /// virtual online menu is tapped.
        /// </summary>
        public ICommand VirtualOnlineMenuSeeAllButtonCommand
        {
            get => (ICommand)GetValue(VirtualOnlineMenuSeeAllButtonCommandProperty);
            set => SetValue(VirtualOnlineMenuSeeAllButtonCommandProperty, value);
        }
        #endregion



        #region IS SEARCH MODE
        /// <summary>
        /// Determines whether the screen is in search mode or not.
        /// </summary>
        public bool IsSearchMode
        {
            get => (bool)GetValue(IsSearchModeProperty);
            set => SetValue(IsSearchModeProperty, value);
        }
        #endregion

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterPageContent"/> class.
        /// </summary>
        public MasterPageContent()
        {
            this.InitializeComponent();
        }

        #endregion


        /// <summary>
        /// Does nothing when no online menu view matches the id.
        /// </summary>
        public void TryScrollToSelectedBrand(int? virtualBrandId)
        {
            VisualElement viewToScroll = OnlineMenusControl.GetOnlineMenuViewById(virtualBrandId);

            if (viewToScroll != null)
            {
                // The scroll is not awaited, so this method returns before scrolling ends. It
                // animates until the brand's view is aligned to the top of the scroll area.
                AsyncHelper.FireTaskAndForget(() =>
                    MasterPageOnlineMenusView.ScrollToAsync(viewToScroll, ScrollToPosition.Start, true),
                    AsyncMode.ByScreenRefreshOperations);
            }
        }


        private void OnIsSearchModeChanged(bool isSearchMode)
        {
            if (isSearchMode)
            {
                Animation animation = new Animation();
                animation.Add(
                    0, 0.5,
                    new Animation(v =>
                        MasterPageOnlineMenusView.Opacity = v, MasterPageOnlineMenusView.Opacity, 0, Easing.Linear, () =>
                            {
                                MasterPageOnlineMenusView.IsVisible = false;
                                MasterPageSearchControl.IsVisible = true;
                            }));
                // The start value is read now, before the first half runs. If the search control
                // was left at 0 by an earlier fade-out, it fades from 0 to 1.
                animation.Add(
                    0.5, 1,
                    new Animation(v =>
                        MasterPageSearchControl.Opacity = v, MasterPageSearchControl.Opacity, 1));

                // Both branches commit under this same name on this view, so starting a toggle
                // while one is running stops the old one first. At 16 ms per frame over 250 ms,
                // each half takes 125 ms, about 8 frames. The repeat callback returns false, so it
                // runs once.
                animation.Commit(this, "MasterPageToggleSearchModeAnimation", 16,
                    250, Easing.Linear, null, () => false);
            }
            else
            {
                Animation animation = new Animation();
                animation.Add(
                    0, 0.5,
                    new Animation(v =>
                        MasterPageSearchControl.Opacity = v, MasterPageSearchControl.Opacity, 0, Easing.Linear, () =>
                            {
                                MasterPageSearchControl.IsVisible = false;
                                MasterPageOnlineMenusView.IsVisible = true;
                            }));
                animation.Add(
                    0.5, 1,
                    new Animation(v =>
                        MasterPageOnlineMenusView.Opacity = v, MasterPageOnlineMenusView.Opacity, 1));

                animation.Commit(this, "MasterPageToggleSearchModeAnimation", 16,
                    250, Easing.Linear, null, () => false);
            }
        }

        private void OnFavoritesChanged()
        {
            // Hide the favorites collection if nothing to show.
            if (Favourites.IsNullOrEmpty())
            {
                FavouritesContainer.IsVisible = false;
                return;
            }

            // Configure container and initial properties
            FavouritesContainer.Opacity = 0.0;
            FavouritesContainer.IsVisible = true;

            // Start animation
            Animation animation = new Animation(
                (value) => FavouritesContainer.Opacity = value, 0.0, 1.0);

            // A fade-in of 250 ms that runs once. The name differs from the search toggle's, so
            // the two animations never cancel each other. A new favourites change restarts the
            // fade.
            animation.Commit(this, "FavoritesAnimationName", 16, 250, Easing.Linear, null, () => false);
        }
    }
}
