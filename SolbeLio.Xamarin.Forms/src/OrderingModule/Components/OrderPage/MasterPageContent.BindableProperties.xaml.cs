/*
 * Declares the bindable properties through which a parent page feeds this view its data
 * collections, its tap and selection commands, and its search state. Each is registered once,
 * statically, in one-way mode with a null or false default, so the view only receives what its
 * binding context pushes in. The favourites list and the search-mode flag register change
 * callbacks that call back into the owning instance. The rest have no callback, so changing them
 * runs no code here beyond the binding update itself.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.CoreComponents;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    public partial class MasterPageContent : ContentView
    {
        /// <summary>
        /// The change callback receives a tuple whose first item is the MasterPageContent instance
        /// that changed, and calls its OnFavoritesChanged with no arguments, so that handler must
        /// read the current value itself. The default is null, so the handler can see null until a
        /// binding supplies a list.
        /// </summary>
        public static readonly BindableProperty FavouritesProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, IEnumerable<INorratecCartItem>>(nameof(Favourites), (IEnumerable<INorratecCartItem>) null, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate) null, tuple => tuple.Item1.OnFavoritesChanged(), null, null, null);

        public static readonly BindableProperty RecommendedProductsProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, RecommendedProductsDesignModel>(nameof(RecommendedProducts), (RecommendedProductsDesignModel) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty OnlineMenusProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ConcurrentObservableList<OnlineMenuModel>>(nameof(OnlineMenus), (ConcurrentObservableList<OnlineMenuModel>) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty OnlineMenuGroupsProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ConcurrentObservableList<OnlineMenuGroupModel>>(nameof(OnlineMenuGroups), (ConcurrentObservableList<OnlineMenuGroupModel>) null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// This and the other command properties default to null, so anything invoking them must
        /// allow for no command having been bound.
        /// </summary>
        public static readonly BindableProperty ShowMenuItemCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(ShowMenuItemCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty ShowRecommendedProductsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(ShowRecommendedProductsCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty RegularOnlineMenuCategoryTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(RegularOnlineMenuCategoryTappedCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty RegularOnlineMenuSeeAllCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(RegularOnlineMenuSeeAllCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty VirtualOnlineMenuPageSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(VirtualOnlineMenuPageSelectedCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty VirtualOnlineMenuSeeAllButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, ICommand>(nameof(VirtualOnlineMenuSeeAllButtonCommand), (ICommand) null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// OnIsSearchModeChanged receives the tuple's third item instead of reading IsSearchMode,
        /// so it acts on the value the extension hands to the callback. The default is false and
        /// Xamarin.Forms raises the callback only when the value actually differs, so nothing runs
        /// until a binding first sets true.
        /// </summary>
        public static readonly BindableProperty IsSearchModeProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageContent, bool>(nameof(IsSearchMode), false, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate) null, tuple => tuple.Item1.OnIsSearchModeChanged(tuple.Item3), null, null, null);
    }
}
