/*
 * Code-behind for a stores list header that holds filter state as bindable properties and switches
 * between a title view and a search bar view. The filter flags and search text bind two-way, so
 * changes made inside the header flow back to the binding source, while the brands and commands
 * come in one-way from outside. The constructor wires the search icon, back button, favourite icon
 * and brand button to the private handlers. The two search handlers are mirror-image crossfades,
 * and going back to the title also clears the search text.
 */
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.StoresModule.DesignModels;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.Maui.StoresModule.Components
{
    public partial class StoresHeader
    {
        #region Static BindableProperties

        /// <summary>
        /// Two-way, so toggling a filter inside the header updates the bound view model as well as
        /// the reverse.
        /// </summary>
        public static readonly BindableProperty IsOpenNowSelectedProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<StoresHeader, bool>(view => view.IsOpenNowSelected);

        public static readonly BindableProperty IsMobileOrderSelectedProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<StoresHeader, bool>(view => view.IsMobileOrderSelected);

        public static readonly BindableProperty IsFutureOrderingSelectedProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<StoresHeader, bool>(view => view.IsFutureOrderingSelected);

        /// <summary>
        /// Defaults to an empty string rather than null, matching the value the title-bar handler
        /// resets it to.
        /// </summary>
        public static readonly BindableProperty TextToSearchProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<StoresHeader, string>(view => view.TextToSearch, string.Empty);

        public static readonly BindableProperty IsFavoriteSwitchTurnedOnProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<StoresHeader, bool>(view => view.IsFavoriteSwitchTurnedOn);

        public static readonly BindableProperty VirtualBrandsProperty =
            BindablePropertyExtensions.CreateBindableProperty<StoresHeader, IEnumerable<VirtualBrandDesignModel>>(view => view.VirtualBrands, null, BindingMode.OneWay);

        public static readonly BindableProperty GoBackCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<StoresHeader, ICommand>(view => view.GoBackCommand, null, BindingMode.OneWay);

        public static readonly BindableProperty SelectVirtualBrandCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<StoresHeader, ICommand>(view => view.SelectVirtualBrandCommand, null, BindingMode.OneWay);

        public static readonly BindableProperty HideVirtualBrandsOnDashboardProperty =
            BindablePropertyExtensions.CreateBindableProperty<StoresHeader, bool>(view => view.HideVirtualBrandsOnDashboard, false, BindingMode.OneWay);

        #endregion

        public ICommand SelectVirtualBrandCommand
        {
            get => (ICommand)GetValue(SelectVirtualBrandCommandProperty);
            set => SetValue(SelectVirtualBrandCommandProperty, value);
        }


        public bool IsOpenNowSelected
        {
            get => (bool)GetValue(IsOpenNowSelectedProperty);
            set => SetValue(IsOpenNowSelectedProperty, value);
        }


        public bool IsMobileOrderSelected
        {
            get => (bool)GetValue(IsMobileOrderSelectedProperty);
            set => SetValue(IsMobileOrderSelectedProperty, value);
        }

        public bool IsFutureOrderingSelected
        {
            get => (bool)GetValue(IsFutureOrderingSelectedProperty);
            set => SetValue(IsFutureOrderingSelectedProperty, value);
        }

        public string TextToSearch
        {
            get => (string)GetValue(TextToSearchProperty);
            set => SetValue(TextToSearchProperty, value);
        }

        public bool IsFavoriteSwitchTurnedOn
        {
            get => (bool)GetValue(IsFavoriteSwitchTurnedOnProperty);
            set => SetValue(IsFavoriteSwitchTurnedOnProperty, value);
        }

        public IEnumerable<VirtualBrandDesignModel> VirtualBrands
        {
            get => (IEnumerable<VirtualBrandDesignModel>)GetValue(VirtualBrandsProperty);
            set => SetValue(VirtualBrandsProperty, value);
        }
        public ICommand GoBackCommand
        {
            get => (ICommand)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public bool HideVirtualBrandsOnDashboard
        {
            get => (bool)GetValue(HideVirtualBrandsOnDashboardProperty);
            set => SetValue(HideVirtualBrandsOnDashboardProperty, value);
        }

        /// <summary>
        /// Both crossfades are committed under this one name on this view, so they are tracked as
        /// the same named animation.
        /// </summary>
        private const string SearchToggledAnimationName = "SearchToggledAnimation";

        public StoresHeader()
        {
            InitializeComponent();

            // Only the brand chip toggles the brand list (its visibility is bound to the chip's
            // IsSelected), so taps elsewhere in the header never open it.
            SearchIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ShowSearchBarViewAsync);
            SearchBarHeader.BackToTitleHeaderCommand = new SingleExecutionAsyncCommand(ShowTitleBarViewAsync);
            // A plain command just flips the two-way property, and the binding then carries the
            // new favourite filter state back to the source.
            FavouriteIconTapGestureRecognizer.Command = new Command(() => IsFavoriteSwitchTurnedOn = !IsFavoriteSwitchTurnedOn);
            BrandButton.Command = new SingleExecutionAsyncCommand(OnBrandButtonTappedCommandAsync);
        }

        private async Task OnBrandButtonTappedCommandAsync()
        {
            // Flips the selection first, because the new value decides which way the list fades.
            BrandButton.IsSelected = !BrandButton.IsSelected;

            if (BrandButton.IsSelected)
            {
                await new Animation(v => ExpanderContent.Opacity = v, 0, 1).CommitAsync(this);
            }
            else
            {
                // Closing fades the list out fully before the brand selections below are cleared.
                await new Animation(v => ExpanderContent.Opacity = v, 1, 0).CommitAsync(this);

                // Assumes VirtualBrands has been bound. Clearing every brand's IsSelected means
                // reopening the list starts with no brand chosen.
                foreach (var brand in VirtualBrands)
                {
                    brand.IsSelected = false;

                }
            }
        }

        private async Task ShowSearchBarViewAsync()
        {
            // Where the stores can be searched by region, the search icon opens the region search
            // popup instead of the text filter.
            if (BindingContext is StoresViewModel { HasRegionSearch: true } storesViewModel)
            {
                // Returning here skips the crossfade, so the title header stays on screen while
                // the region search runs.
                await storesViewModel.RegionSearchCommand.ExecuteAsync(null);
                return;
            }

            // The search bar must be visible before it can fade in. The title is hidden only in
            // the finish callback, so both stay in the layout during the crossfade.
            SearchBarHeader.IsVisible = true;

            var animation = new Animation();

            // The fade-out covers the first 60% and the fade-in the last 60%, overlapping from 0.4
            // to 0.6. Over the 250 ms length, the title fades from 0 to 150 ms and the search bar
            // from 100 to 250 ms.
            animation.Add(0, 0.6, new Animation(v => TitleHeader.Opacity = v, 1, 0));
            animation.Add(0.4, 1, new Animation(v => SearchBarHeader.Opacity = v, 0, 1));

            // Runs at a 16 ms frame rate with no easing. The finish callback hides the title and
            // focuses the search entry so the user can type right away.
            await animation.CommitAsync(this, SearchToggledAnimationName, 16, 250, null, (_, _) =>
            {
                TitleHeader.IsVisible = false;
                SearchBarHeader.FocusSearchEntry();
            });

        }

        private async Task ShowTitleBarViewAsync()
        {
            // Mirrors the search-bar transition: the title is shown first, and the search bar is
            // hidden only once the fade ends.
            TitleHeader.IsVisible = true;

            var animation = new Animation();

            animation.Add(0, 0.6, new Animation(v => SearchBarHeader.Opacity = v, 1, 0));
            animation.Add(0.4, 1, new Animation(v => TitleHeader.Opacity = v, 0, 1));

            await animation.CommitAsync(this, SearchToggledAnimationName, 16, 250, null, (_, _) => 
            {
                SearchBarHeader.IsVisible = false;
                // Clearing the text here, through the two-way property, resets the bound search
                // filter when the user leaves the search bar.
                TextToSearch = string.Empty;
            });
        }
    }
}
