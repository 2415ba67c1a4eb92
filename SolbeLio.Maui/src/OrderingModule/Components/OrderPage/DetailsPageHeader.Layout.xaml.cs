/*
 * Builds the header's visual tree in code: a bordered two-row grid with a title bar and a hidden
 * search bar sharing the top row, and a group list and a hidden nutritional-preference strip
 * sharing the bottom row. All content binds to this control's own properties.
 */
using CommunityToolkit.Maui.Views;

using NORRATEC.Core;
using NORRATEC.Mvvm.Maui.Commands;

using Microsoft.Maui.Layouts;


using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class DetailsPageHeader : NotifyContentView
{
    /// <summary>
    /// Set to this instance as the first step of InitializeComponent.
    /// </summary>
    private DetailsPageHeader DetailsPageHeaderHost;
    private Border BackgroundBorderView;
    private Grid MainGrid;
    private Grid FilterContainer;
    private CustomCollectionView GroupsView;
    private ScrollView NutritionalPreferencesContainer;
    private Grid TitleHeader;
    private TintedImageButton GoBackIcon;
    private TapGestureRecognizer FilterIconTapGestureRecognizer;
    private TapGestureRecognizer SearchIconTapGestureRecognizer;
    private SearchBarComponent SearchBarHeader;

    /// <summary>
    /// Every field stays null until this runs. The tap recognizers get no handlers here.
    /// </summary>
    private void InitializeComponent()
    {
        DetailsPageHeaderHost = this;

        BackgroundBorderView = new Border
        {
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.SurfacePrimary,
            AnchorY = 0d,
            Shadow = SolbeLio.Maui.CoreModule.Toolbox.Styles.Shadow1,
        };

        MainGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
            },
        };

        FilterContainer = new Grid();
        Grid.SetRow(FilterContainer, 1);
        FilterContainer.SetBinding(VisualElement.HeightRequestProperty, new Binding(nameof(GroupsHeaderHeight), source: this));

        GroupsView = new CustomCollectionView
        {
            Padding = new Thickness(20d, 0d),
        };
        GroupsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(Groups), source: this));
        GroupsView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
        {
            ItemSpacing = 10d,
        };
        var groupItemTemplate = new GroupItemTemplate { root = this };
        GroupsView.ItemTemplate = new DataTemplate(groupItemTemplate.LoadDataTemplate);
        FilterContainer.Children.Add(GroupsView);

        NutritionalPreferencesContainer = new ScrollView
        {
            IsVisible = false,
            VerticalOptions = LayoutOptions.Center,
            Opacity = 0d,
            Orientation = ScrollOrientation.Horizontal,
        };

        var nutritionalPreferencesStack = new HorizontalStackLayout
        {
            Spacing = 10d,
            Margin = new Thickness(20d, 0d),
            VerticalOptions = LayoutOptions.Center,
        };
        nutritionalPreferencesStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(NutritionalPreferences), source: this));
        var nutritionalPreferenceItemTemplate = new NutritionalPreferenceItemTemplate { root = this };
        BindableLayout.SetItemTemplate(nutritionalPreferencesStack, new DataTemplate(nutritionalPreferenceItemTemplate.LoadDataTemplate));
        NutritionalPreferencesContainer.Content = nutritionalPreferencesStack;
        FilterContainer.Children.Add(NutritionalPreferencesContainer);

        MainGrid.Children.Add(FilterContainer);

        var headerGrid = new Grid
        {
            BackgroundColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.SurfacePrimary,
        };
        Grid.SetRow(headerGrid, 0);

        TitleHeader = new Grid
        {
            ColumnSpacing = 7d,
            Margin = new Thickness(20d, 18d, 20d, 0d),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(19d)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(21d)),
                new ColumnDefinition(new GridLength(19d)),
            },
            Opacity = 0d,
        };

        GoBackIcon = new TintedImageButton
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };
        GoBackIcon.SetValue(TintedImageButton.IconColorProperty, SolbeLio.Maui.CoreModule.Toolbox.Colors.IconDark);
        GoBackIcon.SetBinding(TintedImageButton.CommandProperty, new Binding(nameof(BackToMainPageCommand), source: this));
        GoBackIcon.SetValue(TintedImageButton.SourceProperty, (ImageSource)SolbeLio.CoreModule.Toolbox.SvgPaths.GoBackArrowIcon);
        TitleHeader.Children.Add(GoBackIcon);

        var titleLabel = new Label
        {
            Style = SolbeLio.Maui.CoreModule.Toolbox.Styles.XLargeDisplayHeading,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1,
            TextColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.TextPrimary,
        };
        Grid.SetColumn(titleLabel, 1);
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        TitleHeader.Children.Add(titleLabel);

        var filterIconContainer = new ContentView
        {
            HeightRequest = 22d,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(filterIconContainer, 2);
        filterIconContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(NutritionalPreferences), converter: new TaskIsListNotNullOrEmptyConverter(), source: this));
        FilterIconTapGestureRecognizer = new TapGestureRecognizer();
        filterIconContainer.GestureRecognizers.Add(FilterIconTapGestureRecognizer);

        var filterIcon = new Image
        {
            Aspect = Aspect.AspectFit,
            InputTransparent = true,
        };
        filterIcon.Triggers.Add(new DataTrigger(typeof(Image))
        {
            Binding = new Binding(nameof(AreFiltersVisible), source: this),
            Value = "True",
            Setters =
            {
                new Setter { Property = Image.SourceProperty, Value = SolbeLio.CoreModule.Toolbox.SvgPaths.OrderPageSelectedFilterIcon },
            },
        });
        filterIcon.Triggers.Add(new DataTrigger(typeof(Image))
        {
            Binding = new Binding(nameof(AreFiltersVisible), source: this),
            Value = "False",
            Setters =
            {
                new Setter { Property = Image.SourceProperty, Value = SolbeLio.CoreModule.Toolbox.SvgPaths.OrderPageUnselectedFilterIcon },
            },
        });
        filterIconContainer.Content = filterIcon;
        TitleHeader.Children.Add(filterIconContainer);

        var searchIconContainer = new ContentView
        {
            HeightRequest = 22d,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(searchIconContainer, 3);
        SearchIconTapGestureRecognizer = new TapGestureRecognizer();
        searchIconContainer.GestureRecognizers.Add(SearchIconTapGestureRecognizer);
        searchIconContainer.Content = new Image
        {
            Aspect = Aspect.AspectFit,
            Source = SolbeLio.CoreModule.Toolbox.SvgPaths.Magnifier,
        };
        TitleHeader.Children.Add(searchIconContainer);

        headerGrid.Children.Add(TitleHeader);

        SearchBarHeader = new SearchBarComponent
        {
            IsVisible = false,
            Opacity = 0d,
        };
        SearchBarHeader.SetBinding(SearchBarComponent.SearchTextProperty, new Binding(nameof(SearchText), source: this));
        SearchBarHeader.SetBinding(SearchBarComponent.BackToTitleHeaderCommandProperty, new Binding(nameof(BackToTitleHeaderCommand), source: this));
        headerGrid.Children.Add(SearchBarHeader);

        MainGrid.Children.Add(headerGrid);

        BackgroundBorderView.Content = MainGrid;
        Content = BackgroundBorderView;
    }
}
