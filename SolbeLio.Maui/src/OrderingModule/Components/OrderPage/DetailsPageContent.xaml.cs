/*
 * Cross-fades between a details view and a search component whenever the bindable IsSearchMode
 * flag changes, so only one of them is visible at a time. Menu group collections, the product tap
 * command and the selected group all arrive through bindable properties. SelectedGroup is two-way,
 * so a selection made inside the control can flow back to its source. ScrollToGroup passes
 * scrolling straight to the inner details view.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.ComponentModel;
using System.Windows.Input;
using SolbeLio.OrderingModule.Models;
using MITAREL.Core.Collections.Concurrent;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage
{
    public partial class DetailsPageContent : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// One-way collection of menu groups; the control reads it from its binding source and does
        /// not push changes back.
        /// </summary>
        public static readonly BindableProperty ProductsGroupsProperty =
            BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageContent, ConcurrentObservableList<OnlineMenuGroupModel>>(
                propertyName: nameof(ProductsGroups),
                defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SearchProductsGroupsProperty =
            BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageContent, ConcurrentObservableList<OnlineMenuGroupModel>>(
                propertyName: nameof(SearchProductsGroups),
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Command that the bound view model supplies for product taps.
        /// </summary>
        public static readonly BindableProperty ProductTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, ICommand>(
                view => view.ProductTappedCommand,
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The change callback gets a tuple and passes its third item to OnIsSearchModeChanged as
        /// the mode flag, so each change of this value starts a transition.
        /// </summary>
        public static readonly BindableProperty IsSearchModeProperty =
            BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, bool>(
                view => view.IsSearchMode,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: tuple => tuple.Item1.OnIsSearchModeChanged(tuple.Item3));

        /// <summary>
        /// Two-way binding lets a group picked in the content update the source, and a source
        /// change update the content.
        /// </summary>
        public static readonly BindableProperty SelectedGroupProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<DetailsPageContent, OnlineMenuGroupModel>(
                view => view.SelectedGroup);
        #endregion

        public ConcurrentObservableList<OnlineMenuGroupModel> ProductsGroups
        {
            get => (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(ProductsGroupsProperty);
            set => SetValue(ProductsGroupsProperty, value);
        }

        public ConcurrentObservableList<OnlineMenuGroupModel> SearchProductsGroups
        {
            get => (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(SearchProductsGroupsProperty);
            set => SetValue(SearchProductsGroupsProperty, value);
        }

        public ICommand ProductTappedCommand
        {
            get => (ICommand)GetValue(ProductTappedCommandProperty);
            set => SetValue(ProductTappedCommandProperty, value);
        }

        public bool IsSearchMode
        {
            get => (bool)GetValue(IsSearchModeProperty);
            set => SetValue(IsSearchModeProperty, value);
        }

        public OnlineMenuGroupModel SelectedGroup
        {
            get => (OnlineMenuGroupModel)GetValue(SelectedGroupProperty);
            set => SetValue(SelectedGroupProperty, value);
        }

        public DetailsPageContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the group and the animate flag unchanged to the inner details view, which does
        /// the actual scrolling.
        /// </summary>
        public void ScrollToGroup(OnlineMenuGroupModel group, bool animate = true)
        {
            DetailsPageContentView.ScrollToGroup(group, animate);
        }

        /// <summary>
        /// Builds a two-part animation: the visible view fades out in the first half, then the
        /// other view fades in during the second half.
        /// </summary>
        private void OnIsSearchModeChanged(bool isSearchMode)
        {
            if (isSearchMode)
            {
                var animation = new Animation();

                // Fades the details view from its current opacity to 0 over the first half of the
                // timeline, which is about 125 ms of the 250 ms total.
                animation.Add(0f, 0.5f, new Animation(v => DetailsPageContentView.Opacity = v,
                                                  DetailsPageContentView.Opacity, 0, finished: () =>
                                                  {
                                                      // The swap runs in the finished callback, so the
                                                      // details view is hidden only after it has fully
                                                      // faded, and the search component is shown just
                                                      // before its fade-in.
                                                      DetailsPageContentView.IsVisible = false;
                                                      DetailsPageSearchComponent.IsVisible = true;
                                                  }));

                // The start opacity is read when this child animation is built, not when the
                // second half begins.
                animation.Add(0.5f, 1, new Animation(v => DetailsPageSearchComponent.Opacity = v,
                                                  DetailsPageSearchComponent.Opacity, 1));

                // Runs on this view with a 16 ms frame rate for 250 ms, about 16 frames. Both
                // directions use the same name, so they share one animation handle.
                animation.Commit(this, "MasterPageToggleSearchModeAnimation", 16, 250);
            }
            else
            {
                // Mirror of the branch above: fades out the search component, swaps visibility,
                // then fades the details view back to full opacity.
                var animation = new Animation();

                animation.Add(0f, 0.5f, new Animation(v => DetailsPageSearchComponent.Opacity = v,
                                                  DetailsPageSearchComponent.Opacity, 0, finished: () =>
                                                  {
                                                      DetailsPageSearchComponent.IsVisible = false;
                                                      DetailsPageContentView.IsVisible = true;
                                                  }));

                animation.Add(0.5f, 1, new Animation(v => DetailsPageContentView.Opacity = v,
                                                  DetailsPageContentView.Opacity, 1));

                animation.Commit(this, "MasterPageToggleSearchModeAnimation", 16, 250);
            }
        }
    }
}
