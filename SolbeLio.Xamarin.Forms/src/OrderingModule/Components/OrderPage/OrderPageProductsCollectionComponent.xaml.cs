/*
 * Keeps a grouped product list and a selected menu group in step in both directions. When the
 * bound groups or the selected group change, OnSelectedGroupChanged finds that group and scrolls
 * ProductsCollectionComponent to it on a thread-pool task, with up to three attempts. When the
 * list is scrolled, OnScrollViewComponentScrolled finds the group holding the first visible
 * element and sets IsSelected on the groups so at most one is true. The scroll handler is detached
 * during the programmatic scroll and reattached afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using ApiService.DTO.Enums;
using DynamicData;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Xamarin.Forms.CommonModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    public partial class OrderPageProductsCollectionComponent : ContentView
    {
        /// <summary>
        /// Replacing the groups collection reruns the scroll-to-selection logic, so a selection set
        /// before the groups are bound still takes effect once they are.
        /// </summary>
        public static readonly BindableProperty ProductsGroupsProperty = BindablePropertyExtensions
            .CreateCollectionBindableProperty<OrderPageProductsCollectionComponent, ConcurrentObservableList<OnlineMenuGroupModel>>(
                nameof(ProductsGroups), default, BindingMode.OneWay, null, null,
                tuple =>
                {
                    tuple.Item1.OnSelectedGroupChanged();
                });

        public static readonly BindableProperty SelectedGroupProperty = BindablePropertyExtensions
            .CreateBindableProperty<OrderPageProductsCollectionComponent, OnlineMenuGroupModel>(
                nameof(SelectedGroup), default, BindingMode.OneWay,
                propertyChanged: tuple =>
                {
                    tuple.Item1.OnSelectedGroupChanged();
                });

        public static readonly BindableProperty ProductTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OrderPageProductsCollectionComponent, ICommand>(
                nameof(ProductTappedCommand));

        /// <summary>
        /// Passed to each scroll attempt and checked after each one to stop retrying early.
        /// </summary>
        public static readonly BindableProperty TokenProperty = BindablePropertyExtensions
            .CreateBindableProperty<OrderPageProductsCollectionComponent, CancellationToken>(
                view => view.Token, default);

        public OrderPageProductsCollectionComponent()
        {
            InitializeComponent();
        }

        public ConcurrentObservableList<OnlineMenuGroupModel> ProductsGroups
        {
            get => (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(ProductsGroupsProperty);
            set => SetValue(ProductsGroupsProperty, value);
        }

        public OnlineMenuGroupModel SelectedGroup
        {
            get => (OnlineMenuGroupModel)GetValue(SelectedGroupProperty);
            set => SetValue(SelectedGroupProperty, value);
        }

        public ICommand ProductTappedCommand
        {
            get => (ICommand)GetValue(ProductTappedCommandProperty);
            set => SetValue(ProductTappedCommandProperty, value);
        }

        public CancellationToken Token
        {
            get => (CancellationToken)GetValue(TokenProperty);
            set => SetValue(TokenProperty, value);
        }

        private void OnSelectedGroupChanged()
        {
            // There is nothing to scroll to without groups or a selection.
            if (ProductsGroups.IsNullOrEmpty() || SelectedGroup is null)
            {
                return;
            }

            // Groups are matched by Id rather than by reference, so a selected model that is a
            // different instance still finds its group.
            var group = ProductsGroups.FirstOrDefault(group => group.Id == SelectedGroup.Id);

            if (!(group is null))
            {
                var groupIndex = ProductsGroups.ToList().IndexOf(group);

                if (groupIndex < 0)
                {
                    return;
                }

                var firstProduct = group.Items.FirstOrDefault();

                // This is the position of the group's first item in the flattened list of all
                // items. For example, with groups of 3 and 2 items, selecting the second group
                // gives 3.
                var selectedItemIndex = ProductsGroups.SelectMany(group => group.Items).IndexOf(firstProduct);

                AsyncHelper.FireTaskAndForget(async () =>
                {
                    // Detaching first means the scroll events raised by this animated scroll don't
                    // rewrite IsSelected on the groups.
                    ProductsCollectionComponent.Scrolled -= OnScrollViewComponentScrolled;
                    // The loop stops once ScrollToAsync reports a scroll and its returned index
                    // equals the expected flat index, or once the token is cancelled.
                    for (int i = 0; i < 3; i++)
                    {
                        var (isScrolled, index) = await ProductsCollectionComponent
                            .ScrollToAsync(0, groupIndex, ScrollToPosition.Start, true, Token);

                        if (isScrolled && selectedItemIndex == index)
                        {
                            break;
                        }

                        if (Token.IsCancellationRequested)
                        {
                            break;
                        }
                    }

                    // The handler is reattached when the loop ends, whether by a match, by
                    // cancellation or by running out of attempts.
                    ProductsCollectionComponent.Scrolled += OnScrollViewComponentScrolled;
                }, AsyncMode.ThreadPool);
            }
        }

        void OnScrollViewComponentScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // Returns early while the view has no logical children or no groups.
            if (!LogicalChildren.Any() || ProductsGroups.IsNullOrEmpty())
            {
                return;
            }

            var selectedGroup = GetFirstGroupAt(e.FirstVisibleItemIndex);

            foreach (var onlineMenuGroupModel in ProductsGroups)
            {
                // If no group contains the visible element, GetFirstGroupAt returns null and every
                // group is deselected.
                onlineMenuGroupModel.IsSelected = onlineMenuGroupModel == selectedGroup;
            }
        }

        OnlineMenuGroupModel GetFirstGroupAt(int centerItemIndex)
        {
            // Flattens the elements each group enumerates, takes the one at the given index, and
            // returns the first group containing it. For example, groups enumerating 3 and 2
            // elements map index 4 to the second group. An out-of-range index yields the default
            // element.
            return ProductsGroups
                .FirstOrDefault(onlineMenuGroupModel => onlineMenuGroupModel
                    .Contains(ProductsGroups.SelectMany(menuItemModel => menuItemModel)
                        .ElementAtOrDefault(centerItemIndex)));
        }
    }
}
