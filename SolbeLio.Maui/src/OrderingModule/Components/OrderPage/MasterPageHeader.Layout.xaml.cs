/*
 * Builds the order page header's view tree in code: a bordered two-row grid. Its first row stacks
 * the title bar and a hidden search bar in one cell, and its second row overlays collapsed
 * nutritional-preference chips on the pick-up location and virtual-brand strip. Bindings that name
 * the header as source read its own properties, while the CurrentOrder bindings resolve against
 * the binding context.
 */
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using MauiToolbox = SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

/// <summary>
/// The main header of the order page.
/// </summary>
public partial class MasterPageHeader : NotifyContentView
{
    /// <summary>
    /// Set to this, so bindings can read the header's own properties rather than its
    /// BindingContext.
    /// </summary>
    private MasterPageHeader MasterPageHeaderHost;
    private Border BackgroundBorderView;
    private Grid MainGrid;
    private Grid TitleHeader;
    private TapGestureRecognizer FilterIconTapGestureRecognizer;
    private TapGestureRecognizer SearchIconTapGestureRecognizer;
    private SearchBarComponent SearchBarHeader;
    private Grid FilterContainer;
    /// <summary>
    /// Created with height 0 and opacity 0, so it takes no space inside FilterContainer until those
    /// values change.
    /// </summary>
    private ScrollView NutritionalPreferencesContainer;
    private VerticalStackLayout PickUpContainer;

    /// <summary>
    /// These attributes tell the compiler that each listed field is assigned by the end of this
    /// method, so the fields count as non-null after it runs.
    /// </summary>
    [MemberNotNull(nameof(MasterPageHeaderHost))]
    [MemberNotNull(nameof(BackgroundBorderView))]
    [MemberNotNull(nameof(MainGrid))]
    [MemberNotNull(nameof(TitleHeader))]
    [MemberNotNull(nameof(FilterIconTapGestureRecognizer))]
    [MemberNotNull(nameof(SearchIconTapGestureRecognizer))]
    [MemberNotNull(nameof(SearchBarHeader))]
    [MemberNotNull(nameof(FilterContainer))]
    [MemberNotNull(nameof(NutritionalPreferencesContainer))]
    [MemberNotNull(nameof(PickUpContainer))]
    private void InitializeComponent()
    {
        MasterPageHeaderHost = this;

        // Title row
        var titleLabel = new Label
        {
            Style = MauiToolbox.Styles.XLargeDisplayHeading,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.End,
            TextColor = MauiToolbox.Colors.TextPrimary,
            Text = TextResources.OrderMasterPageHeaderTitleText,
        };
        Grid.SetColumn(titleLabel, 0);

        FilterIconTapGestureRecognizer = new TapGestureRecognizer();
        var filterIconImage = new Image
        {
            Aspect = Aspect.AspectFit,
            InputTransparent = true,
        };
        filterIconImage.Triggers.Add(new DataTrigger(typeof(Image))
        {
            Binding = new Binding(nameof(AreFiltersVisible), source: MasterPageHeaderHost),
            Value = "True",
            Setters = { new Setter { Property = Image.SourceProperty, Value = SvgPaths.OrderPageSelectedFilterIcon } },
        });
        filterIconImage.Triggers.Add(new DataTrigger(typeof(Image))
        {
            Binding = new Binding(nameof(AreFiltersVisible), source: MasterPageHeaderHost),
            Value = "False",
            Setters = { new Setter { Property = Image.SourceProperty, Value = SvgPaths.OrderPageUnselectedFilterIcon } },
        });

        var filterIconView = new ContentView
        {
            HeightRequest = 22,
            VerticalOptions = LayoutOptions.End,
        };
        Grid.SetColumn(filterIconView, 1);
        filterIconView.SetBinding(
            IsVisibleProperty,
            new Binding(nameof(NutritionalPreferences), converter: new TaskIsListNotNullOrEmptyConverter(), source: MasterPageHeaderHost));
        filterIconView.GestureRecognizers.Add(FilterIconTapGestureRecognizer);
        filterIconView.Content = filterIconImage;

        SearchIconTapGestureRecognizer = new TapGestureRecognizer();
        var searchIconView = new ContentView
        {
            HeightRequest = 22,
            VerticalOptions = LayoutOptions.End,
        };
        Grid.SetColumn(searchIconView, 2);
        searchIconView.GestureRecognizers.Add(SearchIconTapGestureRecognizer);
        searchIconView.Content = new Image
        {
            Aspect = Aspect.AspectFit,
            Source = SvgPaths.Magnifier,
        };

        TitleHeader = new Grid
        {
            ColumnSpacing = 7,
            IsVisible = true,
            Margin = new Thickness(20, 0),
            VerticalOptions = LayoutOptions.Center,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(21)),
                new ColumnDefinition(new GridLength(19)),
            },
        };
        Grid.SetRow(TitleHeader, 0);
        TitleHeader.Children.Add(titleLabel);
        TitleHeader.Children.Add(filterIconView);
        TitleHeader.Children.Add(searchIconView);

        // Search bar
        SearchBarHeader = new SearchBarComponent
        {
            IsVisible = false,
            Opacity = 0,
        };
        Grid.SetRow(SearchBarHeader, 0);
        SearchBarHeader.SetValue(SearchBarComponent.PlaceholderTextProperty, TextResources.OrderPageHeaderSearchPlaceholderText);
        SearchBarHeader.SetBinding(SearchBarComponent.SearchTextProperty, new Binding(nameof(SearchText), source: MasterPageHeaderHost));

        // Nutritional preferences
        var nutritionalPreferencesStack = new HorizontalStackLayout
        {
            Spacing = 10,
            Margin = new Thickness(20, 10),
            VerticalOptions = LayoutOptions.Start,
        };
        nutritionalPreferencesStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(NutritionalPreferences), source: MasterPageHeaderHost));
        BindableLayout.SetItemTemplate(nutritionalPreferencesStack, CreateNutritionalPreferenceTemplate());

        NutritionalPreferencesContainer = new ScrollView
        {
            HeightRequest = 0,
            Opacity = 0,
            Orientation = ScrollOrientation.Horizontal,
            Content = nutritionalPreferencesStack,
        };

        // Pick-up location
        var pickUpAtLabel = new Label
        {
            Style = MauiToolbox.Styles.SecondarySmallBody,
            VerticalTextAlignment = TextAlignment.Center,
            LineBreakMode = LineBreakMode.NoWrap,
            TextColor = MauiToolbox.Colors.TextDark,
            Text = TextResources.OrderMasterPageHeaderPickUpAtText,
        };
        Grid.SetColumn(pickUpAtLabel, 0);
        pickUpAtLabel.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
                Bindings =
                {
                    new Binding("CurrentOrder.SeatPosition", converter: new IsNotNullConverter()),
                    new Binding("CurrentOrder.TableNo", converter: new IsNotNullConverter()),
                },
            },
            Value = "True",
            Setters = { new Setter { Property = Label.TextProperty, Value = TextResources.OrderMasterPageHeaderTableOrderText } },
        });
        pickUpAtLabel.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = new Binding("CurrentOrder.OrderType.Category"),
            Value = OrderTypeCategory.Delivery,
            Setters = { new Setter { Property = Label.TextProperty, Value = TextResources.OrderMasterPageHeaderTableOrderText } },
        });

        var pickUpLocationButton = new LinkButton
        {
            Margin = new Thickness(0, 2, 0, 0),
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(pickUpLocationButton, 1);
        pickUpLocationButton.SetValue(LinkButton.ButtonSizeProperty, LinkButtonSize.Small);
        pickUpLocationButton.SetBinding(LinkButton.CommandProperty, new Binding(nameof(PickUpAtLocationButtonCommand), source: MasterPageHeaderHost));
        pickUpLocationButton.SetBinding(LinkButton.TextProperty, new Binding("CurrentOrder", converter: new OrderPageSelectedLocationTextConverter()));

        var pickUpGrid = new Grid
        {
            ColumnSpacing = 7,
            Padding = new Thickness(20, 5, 20, 15),
            VerticalOptions = LayoutOptions.Start,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
            },
        };
        pickUpGrid.Children.Add(pickUpAtLabel);
        pickUpGrid.Children.Add(pickUpLocationButton);

        // Virtual brands
        var virtualBrandsStack = new HorizontalStackLayout
        {
            Spacing = 15,
            Margin = new Thickness(12, 0),
            VerticalOptions = LayoutOptions.Center,
        };
        virtualBrandsStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(VirtualBrandsOnlineMenu), source: MasterPageHeaderHost));
        BindableLayout.SetItemTemplate(virtualBrandsStack, CreateVirtualBrandTemplate());

        var virtualBrandsScrollView = new ScrollView
        {
            Orientation = ScrollOrientation.Horizontal,
            Content = virtualBrandsStack,
        };

        PickUpContainer = new VerticalStackLayout();
        PickUpContainer.Children.Add(pickUpGrid);
        PickUpContainer.Children.Add(virtualBrandsScrollView);

        FilterContainer = new Grid();
        Grid.SetRow(FilterContainer, 1);
        FilterContainer.Children.Add(NutritionalPreferencesContainer);
        FilterContainer.Children.Add(PickUpContainer);

        MainGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
            },
        };
        MainGrid.Children.Add(TitleHeader);
        MainGrid.Children.Add(SearchBarHeader);
        MainGrid.Children.Add(FilterContainer);

        BackgroundBorderView = new Border
        {
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = MauiToolbox.Colors.SurfacePrimary,
            Shadow = MauiToolbox.Styles.Shadow1,
            Content = MainGrid,
        };

        Content = BackgroundBorderView;
    }
}
