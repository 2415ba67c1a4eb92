/*
 * A header view for an order page that switches between a title header with filters and a search
 * bar, and inside the filter area between a pick-up panel and a nutritional-preference panel,
 * using height and opacity animations. Bindable properties carry commands, search text and menu
 * data in from the page. Three single-execution async commands set up in the constructor run the
 * toggles. Container heights are measured before a panel collapses and stored in fields so later
 * animations can grow it back to that height. GetFadeOutAnimation and GetFadeInAnimation build
 * animations without starting them, for the caller to commit, and share the saved filter height
 * with ToggleSearchAsync.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Converters;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.Extensions;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class MasterPageHeader : NotifyContentView
{
    public System.Windows.Input.ICommand PickUpAtLocationButtonCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(PickUpAtLocationButtonCommandProperty);
        set => SetValue(PickUpAtLocationButtonCommandProperty, value);
    }

    public IEnumerable<NutritionalPreferenceDesignModel> NutritionalPreferences
    {
        get => (IEnumerable<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferencesProperty);
        set => SetValue(NutritionalPreferencesProperty, value);
    }

    public string SearchText
    {
        get => (string)GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }

    public bool IsSearchCompleted
    {
        get => (bool)GetValue(IsSearchCompletedProperty);
        set => SetValue(IsSearchCompletedProperty, value);
    }

    public RelayCommand<VirtualBrandOnlineMenuModel> VirtualBrandSelectedCommand
    {
        get => (RelayCommand<VirtualBrandOnlineMenuModel>)GetValue(VirtualBrandSelectedCommandProperty);
        set => SetValue(VirtualBrandSelectedCommandProperty, value);
    }

    public IEnumerable<VirtualBrandOnlineMenuModel> VirtualBrandsOnlineMenu
    {
        get => (IEnumerable<VirtualBrandOnlineMenuModel>)GetValue(VirtualBrandsOnlineMenuProperty);
        set => SetValue(VirtualBrandsOnlineMenuProperty, value);
    }

    public RelayCommand<NutritionalPreferenceDesignModel> NutritionalPreferenceSelectedCommand
    {
        get => (RelayCommand<NutritionalPreferenceDesignModel>)GetValue(NutritionalPreferenceSelectedCommandProperty);
        set => SetValue(NutritionalPreferenceSelectedCommandProperty, value);
    }

    /// <summary>
    /// Height of PickUpContainer measured just before the preference panel replaces it. It is the
    /// target when the pick-up panel grows back and the target when the preference panel shrinks
    /// away, and it is 0 until filters have been opened once.
    /// </summary>
    private double _pickUpContainerHeight;
    /// <summary>
    /// Filter container height saved before it is shrunk by a fade-out, search mode or the filter
    /// toggle, and used as the target when it grows again. If a fade-in runs before anything has
    /// saved it, the container animates to 0.
    /// </summary>
    private double _expandedFilterContainerHeight;

    private bool _areFiltersVisible;
    public bool AreFiltersVisible
    {
        get => _areFiltersVisible;
        private set => SetProperty(ref _areFiltersVisible, value);
    }

    private bool _isSearchMode;
    public bool IsSearchMode
    {
        get => _isSearchMode;
        private set => SetProperty(ref _isSearchMode, value);
    }

    private double _collapsedHeaderHeight;
    public double CollapsedHeaderHeight
    {
        get => _collapsedHeaderHeight;
        // The callback rebuilds the grid rows so the first row takes exactly the new collapsed
        // height and the second row sizes to its content.
        set => SetProperty(ref _collapsedHeaderHeight, value, () =>
        {
            MainGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = _collapsedHeaderHeight },
                new RowDefinition { Height = GridLength.Auto },
            };
        });
    }

    private double _filtersHeaderHeight;
    public double FiltersHeaderHeight
    {
        get => _filtersHeaderHeight;
        set => SetProperty(ref _filtersHeaderHeight, value);
    }

    public IObservable<Microsoft.Maui.Graphics.Size> BorderSizeChangedObservable { get; set; }

    public MasterPageHeader()
    {
        InitializeComponent();

        // Exposes size changes of the background border so other code can follow the header's
        // measured size.
        BorderSizeChangedObservable = BackgroundBorderView.GetSizeChangedObservable();

        // On iOS the border gets top padding equal to the status bar height, so the header content
        // starts below the status bar. Other platforms keep the padding set in markup.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            var statusBarService = MITAREL.DependencyInjection.Abstractions.MitarelServiceProvider.Get<IStatusBarService>();
            var padding = statusBarService.GetHeight();
            BackgroundBorderView.Padding = new Thickness(0, padding, 0, 0);
        }

        // The search bar's back action and the search icon both call ToggleSearchAsync, so either
        // one leaves search mode when it is active.
        SearchBarHeader.BackToTitleHeaderCommand = new SingleExecutionAsyncCommand(ToggleSearchAsync);
        FilterIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleFiltersAsync);
        SearchIconTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(ToggleSearchAsync);
    }

    /// <summary>
    /// Saves the current filter height before anything shrinks it, so GetFadeInAnimation can return
    /// to it. The title and filters fade to 0 while the filter container shrinks to
    /// FiltersHeaderHeight, and finishedAction runs when that height step ends.
    /// </summary>
    public Animation GetFadeOutAnimation(Action finishedAction)
    {
        _expandedFilterContainerHeight = FilterContainer.Height;
        var fadeOutAnimation = new Animation();
        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.TitleHeader.Opacity = v, this.TitleHeader.Opacity, 0));
        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.FilterContainer.Opacity = v, this.FilterContainer.Opacity, 0));
        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.FilterContainer.HeightRequest = v, this.FilterContainer.Height, this.FiltersHeaderHeight, null, finishedAction));
        return fadeOutAnimation;
    }

    /// <summary>
    /// Fades the title and filters back to 1 and grows the filter container from its current height
    /// to the height saved by the last fade-out.
    /// </summary>
    public Animation GetFadeInAnimation()
    {
        var fadeOutAnimation = new Animation();

        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.TitleHeader.Opacity = v, this.TitleHeader.Opacity, 1));
        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.FilterContainer.Opacity = v, this.FilterContainer.Opacity, 1));
        fadeOutAnimation.Add(0.0, 1, new Animation(v => this.FilterContainer.HeightRequest = v, this.FilterContainer.Height, this._expandedFilterContainerHeight));
        return fadeOutAnimation;
    }

    /// <summary>
    /// Branches on IsSearchMode. Both branches run a 250 ms animation with 16 ms steps, so each
    /// half-range such as 0 to 0.5 covers about 125 ms.
    /// </summary>
    public async Task ToggleSearchAsync()
    {
        var animation = new Animation();
        if (IsSearchMode)
        {
            IsSearchMode = false;
            // The title is made visible before its fade starts, so the rising opacity can actually
            // be seen.
            TitleHeader.IsVisible = true;
            animation.Add(0, 0.5,
                new Animation(v => SearchBarHeader.Opacity = v,
                              SearchBarHeader.Opacity,
                              0,
                              null,
                              () =>
                              {
                                  SearchBarHeader.IsVisible = false;
                              }));

            animation.Add(0.5, 1, new Animation(v => this.TitleHeader.Opacity = v, this.TitleHeader.Opacity, 1));
            animation.Add(0.5, 1, new Animation(v => this.FilterContainer.Opacity = v, this.FilterContainer.Opacity, 1));
            animation.Add(0, 1, new Animation(v => this.FilterContainer.HeightRequest = v, this.FilterContainer.Height, this._expandedFilterContainerHeight));

            // The search text is cleared only after the animation finishes, so the text stays in
            // place while the bar fades out.
            await animation.CommitAsync(this, "ToggleSearchAnimation", 16, 250, null,
                (_, _) =>
                {
                    SearchText = string.Empty;
                });

            return;
        }

        // The height is saved before it animates to 0, so leaving search mode can restore the
        // filter container to this height.
        _expandedFilterContainerHeight = FilterContainer.Height;
        IsSearchMode = true;
        SearchBarHeader.IsVisible = true;
        animation.Add(0, 0.5, new Animation(v => this.TitleHeader.Opacity = v, this.TitleHeader.Opacity, 0, null, () => TitleHeader.IsVisible = false));
        animation.Add(0.5, 1, new Animation(v => SearchBarHeader.Opacity = v, SearchBarHeader.Opacity, 1));
        animation.Add(0, 0.5, new Animation(v => this.FilterContainer.Opacity = v, this.FilterContainer.Opacity, 0));
        animation.Add(0, 1, new Animation(v => this.FilterContainer.HeightRequest = v, this.FilterContainer.Height, 0));
        await animation.CommitAsync(this, "ToggleSearchAnimation", 16, 250, null, (_, _) =>
        {
            // Focus moves to the search entry only after the bar has fully faded in.
            SearchBarHeader.FocusSearchEntry();
        });
    }

    private async Task ToggleFiltersAsync()
    {
        // A HeightRequest of -1 means unset in MAUI, so the container sizes to its content instead
        // of keeping a height left by an earlier animation.
        FilterContainer.HeightRequest = -1;
        if (AreFiltersVisible)
        {
            AreFiltersVisible = false;
            _expandedFilterContainerHeight = FilterContainer.Height;
            var animation = new Animation();
            // The preference panel shrinks to the stored pick-up height and hides, while the
            // pick-up panel grows back to that same height.
            animation.Add(0, 1, HideView(NutritionalPreferencesContainer, _pickUpContainerHeight));
            animation.Add(0, 1, ShowView(PickUpContainer, _pickUpContainerHeight));

            await animation.CommitAsync(this, "ToggleFiltersAnimation", 16, 250);
        }
        else
        {
            AreFiltersVisible = true;
            // The pick-up panel's height is captured before it is hidden, so the reverse toggle
            // can grow it back to this size.
            _pickUpContainerHeight = PickUpContainer.Height;
            var animation = new Animation();
            animation.Add(0, 1, HideView(PickUpContainer, FiltersHeaderHeight));
            animation.Add(0, 1, ShowView(NutritionalPreferencesContainer, FiltersHeaderHeight));
            await animation.CommitAsync(this, "ToggleFiltersAnimation", 16, 250);
        }
    }

    /// <summary>
    /// Opacity falls to 0 in the first half while the height moves from its current value to
    /// targetHeight over the whole run. For example, with a height of 80 and a target of 40, the
    /// view is fully transparent at the midpoint, when its height is near 60. At the end IsVisible
    /// is set to false, so the view drops out of layout.
    /// </summary>
    private static Animation HideView(VisualElement view, double targetHeight)
    {
        var animation = new Animation();
        animation.Add(0.0, 0.5, new Animation(v => view.Opacity = v, view.Opacity, 0.0));
        animation.Add(0.0, 1, new Animation(v => view.HeightRequest = v, view.Height, targetHeight, null, () =>
        {
            view.IsVisible = false;
        }));

        return animation;
    }

    private static Animation ShowView(VisualElement view, double targetHeight)
    {
        // The view is made visible before the animation starts, so it takes part in layout and its
        // opacity and height changes can be seen.
        view.IsVisible = true;
        var animation = new Animation();
        animation.Add(0.0, 1.0, new Animation(v => view.Opacity = v, view.Opacity, 1));
        animation.Add(0.0, 1, new Animation(v => view.HeightRequest = v, view.Height, targetHeight));
        return animation;
    }
}
