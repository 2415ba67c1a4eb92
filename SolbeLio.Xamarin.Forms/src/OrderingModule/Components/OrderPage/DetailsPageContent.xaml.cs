/*
 * Provides the order page's details area as a Xamarin.Forms view whose bindable properties carry
 * menu groups, search results, a tap command, the selected group and a cancellation token from the
 * binding context. Apart from InitializeComponent in the constructor, the only code-behind logic
 * runs when IsSearchMode changes. That change cross-fades between the two named children
 * DetailsPageContentView and DetailsPageSearchComponent, hiding one and showing the other halfway
 * through. The properties below are plain wrappers over GetValue and SetValue on their static
 * BindableProperty fields.
 */
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using SolbeLio.OrderingModule.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsPageContent : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// Declared one-way, so values flow from the source into the view and are not pushed back.
        /// </summary>
        public static readonly BindableProperty ProductsGroupsProperty
            = BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageContent, ConcurrentObservableList<OnlineMenuGroupModel>>(
                nameof(ProductsGroups),
                null,
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty SearchProductsGroupsProperty
            = BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageContent, ConcurrentObservableList<OnlineMenuGroupModel>>(
                nameof(SearchProductsGroups),
                null,
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty ProductTappedCommandProperty
            = BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, ICommand>(
                view => view.ProductTappedCommand,
                null,
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        /// <summary>
        /// The change callback forwards the tuple's first item, the view, and its third item to
        /// OnIsSearchModeChanged, so every change of this property starts the cross-fade.
        /// </summary>
        public static readonly BindableProperty IsSearchModeProperty
            = BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, bool>(
                view => view.IsSearchMode,
                false,
                BindingMode.OneWay,
                null,
                tuple => tuple.Item1.OnIsSearchModeChanged(tuple.Item3),
                null,
                null,
                null);

        public static readonly BindableProperty SelectedGroupProperty
            = BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, OnlineMenuGroupModel>(
                view => view.SelectedGroup,
                null,
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        /// <summary>
        /// The default is CancellationToken.None, which can never be cancelled.
        /// </summary>
        public static readonly BindableProperty TokenProperty
            = BindablePropertyExtensions.CreateBindableProperty<DetailsPageContent, CancellationToken>(
                view => view.Token,
                default(CancellationToken),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        #endregion Bindable Properties

        #region Properties

        public ConcurrentObservableList<OnlineMenuGroupModel> ProductsGroups
        {
            // Returns null until a collection has been bound or set, because the property has no
            // default value.
            get { return (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(ProductsGroupsProperty); }
            set { SetValue(ProductsGroupsProperty, value); }
        }

        public ConcurrentObservableList<OnlineMenuGroupModel> SearchProductsGroups
        {
            get { return (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(SearchProductsGroupsProperty); }
            set { SetValue(SearchProductsGroupsProperty, value); }
        }

        public ICommand ProductTappedCommand
        {
            get { return (ICommand)GetValue(ProductTappedCommandProperty); }
            set { SetValue(ProductTappedCommandProperty, value); }
        }

        public bool IsSearchMode
        {
            get { return (bool)GetValue(IsSearchModeProperty); }
            set { SetValue(IsSearchModeProperty, value); }
        }

        public OnlineMenuGroupModel SelectedGroup
        {
            get { return (OnlineMenuGroupModel)GetValue(SelectedGroupProperty); }
            set { SetValue(SelectedGroupProperty, value); }
        }

        public CancellationToken Token
        {
            get { return (CancellationToken)GetValue(TokenProperty); }
            set { SetValue(TokenProperty, value); }
        }

        #endregion Properties

        public DetailsPageContent()
        {
            // Must run before any search-mode change, since the animation callbacks use the named
            // elements that this call assigns.
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Each branch builds a parent Animation with two halves: 0 to 0.5 fades the visible
        /// element out and then swaps IsVisible, and 0.5 to 1 fades the other element in. Start
        /// opacities are read when the animations are built, not when each half begins. A toggle in
        /// mid-fade therefore starts from the current partial opacity instead of jumping.
        /// </summary>
        private void OnIsSearchModeChanged(bool isSearchMode)
        {
            if (isSearchMode)
            {
                var animation = new Animation();

                // The null easing falls back to the default. The finished callback does the swap,
                // so the search component only becomes visible once the content is fully
                // transparent.
                animation.Add(0, 0.5, new Animation(v => DetailsPageContentView.Opacity = v,
                                                    DetailsPageContentView.Opacity, 
                                                    0, 
                                                    null, 
                                                    () =>
                                                    {
                                                        DetailsPageContentView.IsVisible = false;
                                                        DetailsPageSearchComponent.IsVisible = true;
                                                    }));
                // If the search component was faded out earlier, its opacity is 0 here, so this
                // half runs from 0 to 1.
                animation.Add(0.5, 1, new Animation(v => DetailsPageSearchComponent.Opacity = v,
                                                    DetailsPageSearchComponent.Opacity,
                                                    1));

                // The 250 ms total gives each half about 125 ms. Both branches commit under the
                // same handle name on this view, so a new toggle aborts a cross-fade that is still
                // running.
                animation.Commit(this, "MasterPageToggleSearchModeAnimation", length: (uint)250, finished: null);

                // Stops here so the search-mode animation is not overwritten by the
                // return-to-content animation below.
                return;
            }

            // Mirrors the branch above for leaving search mode: the search component fades out,
            // then the content view is shown and fades back in.
            var defaultAnimation = new Animation();

            defaultAnimation.Add(0, 0.5, new Animation(v => DetailsPageSearchComponent.Opacity = v,
                                                       DetailsPageSearchComponent.Opacity,
                                                       0,
                                                       null,
                                                       () =>
                                                       {
                                                           DetailsPageSearchComponent.IsVisible = false;
                                                           DetailsPageContentView.IsVisible = true;
                                                       }));
            defaultAnimation.Add(0.5, 1, new Animation(v => DetailsPageContentView.Opacity = v,
                                                       DetailsPageContentView.Opacity,
                                                       1));

            // The handle name is the same as in the search branch, so this commit cancels a
            // search-mode animation that is still running.
            defaultAnimation.Commit(this, "MasterPageToggleSearchModeAnimation", length: (uint)250, finished: null);
        }

        #endregion Methods
    }
}
