using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Xamarin;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    /// <summary>
    /// The master page header for the order page, used to display the searchbar, filters, and pick up at container.
    /// </summary>
    public partial class MasterPageHeader : NotifyContentView
    {
        /// <summary>
        /// The indentifier for the <see cref="PickUpAtLocationButtonCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PickUpAtLocationButtonCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, ICommand>(nameof(PickUpAtLocationButtonCommand), null, BindingMode.OneWay);

        /// <summary>
        /// The indentifier for the <see cref="NutritionalPreferences"/> bindable property.
        /// </summary>
        public static readonly BindableProperty NutritionalPreferencesProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, IEnumerable<NutritionalPreferenceDesignModel>>(nameof(NutritionalPreferences), null, BindingMode.OneWay);

        /// <summary>
        /// Holds the height for the pick up container.
        /// </summary>
        private double _pickUpContainerHeight;

        /// <summary>
        /// Holds the expanded filter container height when performing an animation to move between the search/filter/pick up at container
        /// </summary>
        private double _expandedFilterContainerHeight;

        /// <summary>
        /// Holds whether or not the filters are visible.
        /// </summary>
        private bool _areFiltersVisible;

        /// <summary>
        /// Holds whether or not the header is in search mode.
        /// </summary>
        private bool _isSearchMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterPageHeader"/> class.
        /// </summary>
        public MasterPageHeader()
        {
            this.InitializeComponent();

            // On iOS, the top padding is the status bar height, so the header content starts below
            // the status bar.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var statusBarService = ServiceProvider.ResolveService<IStatusBarService>();
                double statusBarHeight = statusBarService.GetHeight();

                this.BackgroundPancakeView.Padding = new Thickness(0, statusBarHeight, 0, 0);
            }

            // The back button reuses the same toggle, which picks its direction from IsSearchMode.
            this.SearchBarHeader.BackToTitleHeaderCommand =
                new SingleExecutionAsyncCommand(this.ToggleSearchAsync);

            this.FilterIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(this.ToggleFiltersAsync);
            this.SearchIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(this.ToggleSearchAsync);
        }

        /// <summary>
        /// Gets or sets the pick up at location button command.
        /// </summary>
        public ICommand PickUpAtLocationButtonCommand
        {
            get => (ICommand)this.GetValue(PickUpAtLocationButtonCommandProperty);
            set => this.SetValue(PickUpAtLocationButtonCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the nutritional preferences.
        /// </summary>
        public IEnumerable<NutritionalPreferenceDesignModel> NutritionalPreferences
        {
            get => (IEnumerable<NutritionalPreferenceDesignModel>)this.GetValue(NutritionalPreferencesProperty);
            set => this.SetValue(NutritionalPreferencesProperty, value);
        }

        /// <summary>
        /// The indentifier for the <see cref="SearchText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<MasterPageHeader, string>(nameof(SearchText), null);

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        public string SearchText
        {
            get => (string)this.GetValue(SearchTextProperty);
            set => this.SetValue(SearchTextProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search is completed.
        /// </summary>
        public bool IsSearchCompleted
        {
            get => (bool)this.GetValue(IsSearchCompletedProperty);
            set => this.SetValue(IsSearchCompletedProperty, value);
        }

        /// <summary>
        /// The indentifier for the <see cref="IsSearchCompleted"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsSearchCompletedProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, bool>(nameof(IsSearchCompleted), false, BindingMode.OneWay);

        /// <summary>
        /// The indentifier for the <see cref="VirtualBrandsOnlineMenu"/> bindable property.
        /// </summary>
        public static readonly BindableProperty VirtualBrandsOnlineMenuProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, IEnumerable<VirtualBrandOnlineMenuModel>>(nameof(VirtualBrandsOnlineMenu), null, BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the virtual brand selected command.
        /// </summary>
        /// <remarks>
        /// This command gets assigned to menu category selected command in the virtual brands list.
        /// </remarks>
        public RelayCommand<VirtualBrandOnlineMenuModel> VirtualBrandSelectedCommand
        {
            get => (RelayCommand<VirtualBrandOnlineMenuModel>)this.GetValue(VirtualBrandSelectedCommandProperty);
            set => this.SetValue(VirtualBrandSelectedCommandProperty, value);
        }

        /// <summary>
        /// The indentifier for the <see cref="VirtualBrandSelectedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty VirtualBrandSelectedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, RelayCommand<VirtualBrandOnlineMenuModel>>(nameof(VirtualBrandSelectedCommand), null, BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the virtual brand.
        /// </summary>
        public IEnumerable<VirtualBrandOnlineMenuModel> VirtualBrandsOnlineMenu
        {
            get => (IEnumerable<VirtualBrandOnlineMenuModel>)this.GetValue(VirtualBrandsOnlineMenuProperty);
            set => this.SetValue(VirtualBrandsOnlineMenuProperty, value);
        }

        /// <summary>
        /// Gets or sets the nutritional preference selected command.
        /// </summary>
        /// <remarks>
        /// This command gets assigned to settings buttons in the filter container's nutritional preference rows.
        /// </remarks>
        public RelayCommand<NutritionalPreferenceDesignModel> NutritionalPreferenceSelectedCommand
        {
            get => (RelayCommand<NutritionalPreferenceDesignModel>)this.GetValue(NutritionalPreferenceSelectedCommandProperty);
            set => this.SetValue(NutritionalPreferenceSelectedCommandProperty, value);
        }

        /// <summary>
        /// The indentifier for the <see cref="NutritionalPreferenceSelectedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty NutritionalPreferenceSelectedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, RelayCommand<NutritionalPreferenceDesignModel>>(nameof(NutritionalPreferenceSelectedCommand), null, BindingMode.OneWay);

        /// <summary>
        /// Gets whether or not the filters are visible.
        /// </summary>
        public bool AreFiltersVisible
        {
            get => this._areFiltersVisible;
            // Raises a change notification, so the XAML triggers can swap the selected and
            // unselected filter icons.
            private set => this.SetProperty(ref this._areFiltersVisible, value);
        }

        /// <summary>
        /// Gets a whether or not the header is in search mode.
        /// </summary>
        public bool IsSearchMode
        {
            get => this._isSearchMode;
            private set => this.SetProperty(ref this._isSearchMode, value);
        }

        private double _collapsedHeaderHeight;
        /// <summary>
        /// Gets or sets the height of the collapsed header.
        /// </summary>
        public double CollapsedHeaderHeight
        {
            get => this._collapsedHeaderHeight;
            set => this.SetProperty(
                ref this._collapsedHeaderHeight,
                value,
                () =>
                {
                    // Replaces both rows at once. Row 0 takes the fixed collapsed height and row
                    // 1, the filter container, stays Auto. This runs only when the value changes.
                    this.MainGrid.RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = new GridLength(this._collapsedHeaderHeight) },
                        new RowDefinition { Height = GridLength.Auto },
                    };
                });
        }

        private double _filtersHeaderHeight;
        /// <summary>
        /// Gets or sets the height of the filters header.
        /// </summary>
        public double FiltersHeaderHeight
        {
            get => this._filtersHeaderHeight;
            set => this.SetProperty(ref this._filtersHeaderHeight, value);
        }

        /// <summary>
        /// Gets a fade out animation with flyout for showing ordering when it has a valid table number.
        /// </summary>
        /// <param name="finishedAction">The fade out animation finished action.</param>
        /// <returns><see cref="Animation"/>.</returns>
        public Animation GetFadeOutAnimation(Action finishedAction)
        {
            // Saves the current height for GetFadeInAnimation. The fade-out collapses the
            // container to FiltersHeaderHeight, not to 0.
            this._expandedFilterContainerHeight = this.FilterContainer.Height;
            var animation = new Animation();
            animation.Add(0, 1, new Animation(
                v => this.TitleHeader.Opacity = v,
                this.TitleHeader.Opacity,
                0,
                null,
                null));
            animation.Add(0, 1, new Animation(
                v => this.FilterContainer.Opacity = v,
                this.FilterContainer.Opacity,
                0,
                null,
                null));
            // finishedAction is attached only to the height animation, so it runs once, when the
            // container reaches FiltersHeaderHeight.
            animation.Add(0, 1, new Animation(
                v => this.FilterContainer.HeightRequest = v,
                this.FilterContainer.Height,
                this.FiltersHeaderHeight,
                null,
                finishedAction));

            return animation;
        }

        /// <summary>
        /// Gets a fade in animation.
        /// </summary>
        /// <remarks>
        /// This will fade the filter container back to normal state.
        /// </remarks>
        /// <returns><see cref="Animation"/>.</returns>
        public Animation GetFadeInAnimation()
        {
             var animation = new Animation();
            animation.Add(0, 1, new Animation(
                v => this.TitleHeader.Opacity = v,
                this.TitleHeader.Opacity,
                1,
                null,
                null));
            animation.Add(0, 1, new Animation(
                v => this.FilterContainer.Opacity = v,
                this.FilterContainer.Opacity,
                1,
                null,
                null));
            // Returns to the height saved by GetFadeOutAnimation or the last toggle. If neither
            // has run, the saved field is still 0 and the container collapses.
            animation.Add(0, 1, new Animation(
                v => this.FilterContainer.HeightRequest = v,
                this.FilterContainer.Height,
                this._expandedFilterContainerHeight,
                null,
                null));

            return animation;
        }

        /// <summary>
        /// Toggles the search mode of the header.
        /// </summary>
        /// <remarks>
        /// This will hide the header title, show the search bar, and focus on the search entry.
        /// </remarks>
        public async Task ToggleSearchAsync()
        {
            // The flag flips before the animation starts, so anything bound to IsSearchMode
            // updates immediately rather than after 250 ms.
            if (this.IsSearchMode)
            {
                this.IsSearchMode = false;

                // The title must be visible before its opacity animates, or the fade-in would not
                // be seen.
                this.TitleHeader.IsVisible = true;
                // With a 250 ms length, each half of the 0–1 range lasts about 125 ms. The search
                // bar fades out over the first half and the title fades in over the second, so the
                // two never show at full opacity together.
                var animation = new Animation();
                /* Fade out search bar -> hide */
                animation.Add(0, 0.5, new Animation(
                    v => this.SearchBarHeader.Opacity = v,
                    this.SearchBarHeader.Opacity,
                    0,
                    null,
                    () => this.SearchBarHeader.IsVisible = false));

                /* Fade in title header */
                animation.Add(0.5, 1, new Animation(
                    v => this.TitleHeader.Opacity = v,
                    this.TitleHeader.Opacity,
                    1,
                    null,
                    null));

                animation.Add(0.5, 1, new Animation(
                    v => this.FilterContainer.Opacity = v,
                    this.FilterContainer.Opacity,
                    1,
                    null,
                    null));

                // The height grows over the whole 250 ms while the opacity only rises in the
                // second half.
                animation.Add(0, 1, new Animation(
                    v => this.FilterContainer.HeightRequest = v,
                    this.FilterContainer.Height,
                    this._expandedFilterContainerHeight));

                // The search text is cleared only after the bar has faded out, so the results stay
                // until the title is back.
                await animation.CommitAsync(this, "ToggleSearchAnimation", length: 250, finished: (_, _) =>
                {
                    this.SearchText = string.Empty;
                });

                return;
            }

            // Must be saved before the height animates to 0, or leaving search mode would have no
            // height to restore.
            this._expandedFilterContainerHeight = this.FilterContainer.Height;

            this.IsSearchMode = true;

            // The bar starts hidden at opacity 0 in XAML, so it is made visible first and then
            // faded in.
            this.SearchBarHeader.IsVisible = true;
            var toAnimation = new Animation();
            /* Fade out title header -> hide */
            toAnimation.Add(0, 0.5, new Animation(
                v => this.TitleHeader.Opacity = v,
                this.TitleHeader.Opacity,
                0,
                null,
                () => this.TitleHeader.IsVisible = false));

            /* Fade in search bar */
            toAnimation.Add(0.5, 1, new Animation(
                v => this.SearchBarHeader.Opacity = v,
                this.SearchBarHeader.Opacity,
                1,
                null,
                null));

            // The filter container is transparent after the first half, while its height keeps
            // shrinking to 0 over the full run.
            toAnimation.Add(0, 0.5, new Animation(
                v => this.FilterContainer.Opacity = v,
                this.FilterContainer.Opacity,
                0,
                null,
                null));

            toAnimation.Add(0, 1, new Animation(
                v => this.FilterContainer.HeightRequest = v,
                this.FilterContainer.Height,
                0));

            // Focus is given only once the bar is fully shown.
            await toAnimation.CommitAsync(this, "ToggleSearchAnimation", length: 250, finished: (_, _) =>
            {
                this.SearchBarHeader.FocusSearchEntry();
            });
        }

        /// <summary>
        /// Toggles the filters visibility mode.
        /// </summary>
        private async Task ToggleFiltersAsync()
        {
            // Clears any fixed height that earlier height animations left on the filter container,
            // so it sizes to its children again before its height is read below.
            this.FilterContainer.HeightRequest = -1;

            if (this.AreFiltersVisible)
            {
                this.AreFiltersVisible = false;
                // Saves the expanded height so the search toggle and fade-in animations have a
                // height to return to.
                this._expandedFilterContainerHeight = this.FilterContainer.Height;

                var animation = new Animation();
                animation.Add(0, 1, HideView(this.NutritionalPreferencesContainer));
                animation.Add(0, 1, ShowView(this.PickUpContainer, this._pickUpContainerHeight));

                await animation.CommitAsync(this, "ToggleFiltersAnimation", 16, 250);

                // Selections are cleared only after the hide animation has finished, so the
                // buttons keep their state while they fade. The filter icon is shown only when
                // NutritionalPreferences is non-empty, so this branch is reached with a list.
                foreach (var preference in this.NutritionalPreferences)
                {
                    preference.IsSelected = false;
                }

                return;
            }

            this.AreFiltersVisible = true;
            // Saves the pick-up row height before it collapses to 0, so hiding the filters can
            // restore the same height. Filters start hidden, so this always runs before the hide
            // branch reads the value.
            this._pickUpContainerHeight = this.PickUpContainer.Height;

            var animationTo = new Animation();
            animationTo.Add(0, 1, HideView(this.PickUpContainer));
            // The filter row grows to the fixed FiltersHeaderHeight rather than a measured height.
            animationTo.Add(0, 1, ShowView(this.NutritionalPreferencesContainer, this.FiltersHeaderHeight));

            await animationTo.CommitAsync(this, "ToggleFiltersAnimation", 16, 250);
        }

        /// <summary>
        /// Gets an animation to hide a view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns><see cref="Animation"/>.</returns>
        private static Animation HideView(VisualElement view)
        {
            var animation = new Animation();
            // Opacity reaches 0 at the halfway point, while the height collapses over the full
            // range. IsVisible turns false only when the height reaches 0, so the view keeps its
            // space until then.
            animation.Add(0, 0.5, new Animation(
                v => view.Opacity = v,
                view.Opacity,
                0,
                null,
                null));
            animation.Add(0, 1, new Animation(
                v => view.HeightRequest = v,
                view.Height,
                0,
                null,
                () => view.IsVisible = false));

            return animation;
        }

        /// <summary>
        /// Gets an animation to show a view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="targetHeight">The target height for the view.</param>
        /// <returns><see cref="Animation"/>.</returns>
        private static Animation ShowView(VisualElement view, double targetHeight)
        {
            // Made visible before animating, so the view takes part in layout while its height
            // grows. It starts from its current Height and opacity. The preferences container
            // starts at 0 for both in XAML.
            view.IsVisible = true;

            var animation = new Animation();
            animation.Add(0, 1, new Animation(
                v => view.Opacity = v,
                view.Opacity,
                1,
                null,
                null));

            animation.Add(0, 1, new Animation(
                v => view.HeightRequest = v,
                view.Height,
                targetHeight,
                null,
                null));

            return animation;
        }
    }
}
