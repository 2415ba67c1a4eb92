/*
 * Shows a list of online menus in one of two stack layouts and swaps between them when the bound
 * list changes. Each change runs a fade animation, and the content is rebuilt while the view is
 * fully transparent. If the list holds only a regular menu, the pages of the first non-virtual
 * menu fill the regular layout. Otherwise the whole list is bound to the virtual brands layout.
 * GetOnlineMenuViewById searches that second layout's children by their bound model, and the four
 * command properties are not read by this class's own code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineMenuComponent : ContentView
    {
        #region Bindable properties

        /// <summary>
        /// The change callback receives a tuple whose first item is this component and starts the
        /// fade-and-rebind animation.
        /// </summary>
        public static readonly BindableProperty OnlineMenusProperty =
            BindablePropertyExtensions.CreateCollectionBindableProperty<OnlineMenuComponent, ConcurrentObservableList<OnlineMenuModel>>(
                nameof(OnlineMenus), null, BindingMode.OneWay, null, null,
                tuple => tuple.Item1.OnOnlineMenusCollectionChanged(), null, null, null);

        /// <summary>
        /// Each of the four commands binds one way and defaults to null.
        /// </summary>
        public static readonly BindableProperty RegularOnlineMenuCategoryTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand>(
                nameof(RegularOnlineMenuCategoryTappedCommand), null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty RegularOnlineMenuSeeAllCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand>(
                nameof(RegularOnlineMenuSeeAllCommand), null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty VirtualOnlineMenuPageSelectedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand>(
                nameof(VirtualOnlineMenuPageSelectedCommand), null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty VirtualOnlineMenuSeeAllButtonCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand>(
                nameof(VirtualOnlineMenuSeeAllButtonCommand), null, BindingMode.OneWay, null, null, null, null, null);

        #endregion

        #region Constructors

        public OnlineMenuComponent()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public ConcurrentObservableList<OnlineMenuModel> OnlineMenus
        {
            get { return (ConcurrentObservableList<OnlineMenuModel>) GetValue(OnlineMenusProperty); }
            set { SetValue(OnlineMenusProperty, value); }
        }

        public ICommand RegularOnlineMenuCategoryTappedCommand
        {
            get { return (ICommand) GetValue(RegularOnlineMenuCategoryTappedCommandProperty); }
            set { SetValue(RegularOnlineMenuCategoryTappedCommandProperty, value); }
        }

        public ICommand RegularOnlineMenuSeeAllCommand
        {
            get { return (ICommand) GetValue(RegularOnlineMenuSeeAllCommandProperty); }
            set { SetValue(RegularOnlineMenuSeeAllCommandProperty, value); }
        }

        public ICommand VirtualOnlineMenuPageSelectedCommand
        {
            get { return (ICommand) GetValue(VirtualOnlineMenuPageSelectedCommandProperty); }
            set { SetValue(VirtualOnlineMenuPageSelectedCommandProperty, value); }
        }

        public ICommand VirtualOnlineMenuSeeAllButtonCommand
        {
            get { return (ICommand) GetValue(VirtualOnlineMenuSeeAllButtonCommandProperty); }
            set { SetValue(VirtualOnlineMenuSeeAllButtonCommandProperty, value); }
        }

        #endregion

        #region Public method

        /// <summary>
        /// Casts every logical child of the virtual brands layout to VisualElement and returns the
        /// first whose binding context is a VirtualBrandOnlineMenuModel with the given id, or null
        /// when none matches.
        /// </summary>
        public VisualElement GetOnlineMenuViewById(int? virtualBrandId)
        {
            return VirtualBrandsMenusStackLayout.LogicalChildren
                .Cast<VisualElement>()
                .FirstOrDefault(x =>
                    x.BindingContext is VirtualBrandOnlineMenuModel model && model.VirtualBrandId == virtualBrandId);
        }

        #endregion
        
        #region Private methods

        private void OnOnlineMenusCollectionChanged()
        {
            // The total length is 600 ms, so the first child animation runs from 0 to about 200 ms
            // and SetItemsSource runs once opacity reaches 0. The view stays transparent until
            // about 400 ms, and the second child brings opacity to 1 by 600 ms.
            Animation animation = new Animation();
            animation.Add(0, 0.33, new Animation(v => Opacity = v, Opacity, 0, null, SetItemsSource));
            animation.Add(0.67, 1, new Animation(v => Opacity = v, Opacity, 1, null));

            // Reusing this handle name on the same owner makes Xamarin.Forms abort a running
            // animation of that name, so quick successive changes restart the fade rather than
            // stacking.
            animation.Commit(this, "OnlineMenuCollectionChangedAnimation", rate: 16, length: 600);
        }

        private void SetItemsSource()
        {
            if (OnlineMenus.ContainsRegularOnlineMenuOnly())
            {
                RegularOnlineMenusStackLayout.IsVisible = true;
                VirtualBrandsMenusStackLayout.IsVisible = false;

                // Only the pages of one regular menu are shown here, not the menu list itself.
                RegularOnlineMenusStackLayout.SetItemsSource(GetPagesFromRegularOnlineMenu(OnlineMenus));
            }
            else
            {
                RegularOnlineMenusStackLayout.IsVisible = false;
                VirtualBrandsMenusStackLayout.IsVisible = true;

                // The items bound here become the views that GetOnlineMenuViewById matches by
                // their binding context.
                VirtualBrandsMenusStackLayout.SetItemsSource(OnlineMenus);
            }
        }

        private static IEnumerable<OnlineMenuPageModel> GetPagesFromRegularOnlineMenu(
            IEnumerable<OnlineMenuModel> onlineMenus)
        {
            // Takes the first item that is not a virtual brand menu, and Pages becomes null when
            // no such item exists.
            var regularOnlineMenu = onlineMenus
                .FirstOrDefault(onlineMenu => onlineMenu is not VirtualBrandOnlineMenuModel)
                ?.Pages;

            // An empty list, or one with only virtual menus, yields an empty sequence rather than
            // null, so the layout gets no items.
            return regularOnlineMenu ?? Enumerable.Empty<OnlineMenuPageModel>();
        }

        #endregion
    }
}
