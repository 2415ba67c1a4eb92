/*
 * Builds the tile area of a loyalty call-out section from a bound design model, and wires the
 * sign-up button to a bound command. Whenever the section or the call-out command changes, any
 * existing tile layout is discarded and rebuilt from the current tiles. Up to three tiles share a
 * grid of equal-width columns. More tiles go into a horizontally scrolling row of fixed-width
 * tiles. Each tile is given the call-out command at creation time, with its own model as the
 * parameter.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class LoyaltyCallOutSection
{
    /// <summary>
    /// Shared by both layouts. The grid uses these insets as an outer Margin, while the scrolling
    /// row uses them as Padding, so in the scrolling case the inset scrolls along with the tiles.
    /// </summary>
    private const double Spacing = 8;
    private static readonly Thickness Margins = new(16, 0, 16, 16);

    public static readonly BindableProperty CallOutSectionProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyCallOutSection, DashboardCallOutSectionDesignModel?>(
        view => view.CallOutSection,
        propertyChanged: (tuple) => tuple.View.OnCallOutSectionChanged());

    /// <summary>
    /// This also triggers a full rebuild, because tiles copy the command only when they are
    /// created. Without the rebuild, existing tiles would keep the old command.
    /// </summary>
    public static readonly BindableProperty CallOutCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyCallOutSection, ICommand?>(
        view => view.CallOutCommand,
        propertyChanged: (tuple) => tuple.View.OnCallOutSectionChanged());

    public static readonly BindableProperty SignUpCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyCallOutSection, ICommand?>(
        view => view.SignUpCommand,
        propertyChanged: (tuple) => tuple.View.OnSignUpCommandPropertyChanged());

    public ICommand? SignUpCommand
    {
        get => (ICommand?)GetValue(SignUpCommandProperty);
        set => SetValue(SignUpCommandProperty, value);
    }

    public ICommand? CallOutCommand
    {
        get => (ICommand?)GetValue(CallOutCommandProperty);
        set => SetValue(CallOutCommandProperty, value);
    }

    public DashboardCallOutSectionDesignModel? CallOutSection
    {
        get => (DashboardCallOutSectionDesignModel?)GetValue(CallOutSectionProperty);
        set => SetValue(CallOutSectionProperty, value);
    }

    public LoyaltyCallOutSection()
    {
        InitializeComponent();
    }

    private void OnCallOutSectionChanged()
    {
        // Cleared first so that a null section, null tiles or an empty list leaves the area empty
        // instead of showing stale tiles.
        CallOutTilesContainer.Content = null;

        // The tiles are materialized once so that Count and indexing in the grid builder do not
        // re-enumerate the source.
        var tiles = CallOutSection?.Tiles?.ToList();
        if (tiles == null || tiles.Count == 0)
            return;

        // With 3 tiles, each gets one 1* column, so each takes a third of the width after spacing.
        // With 4, the star columns would get too narrow, so the tiles scroll.
        if (tiles.Count <= 3)
        {
            CreateGridContainer(tiles);
        }
        else
        {
            CreateScrollableContainer(tiles);
        }
    }

    private void CreateScrollableContainer(List<DashboardCallOutSectionTileDesignModel> tiles)
    {
        var horizontalStackLayout = new HorizontalStackLayout
                                    {
                                        Spacing = Spacing,
                                        Padding = Margins
                                    };

        foreach (var tileView in tiles.Select(CreateLoyaltyCallOutTile))
        {
            // A horizontal stack gives its children no width to share, so each tile needs an
            // explicit width.
            tileView.WidthRequest = 93;
            horizontalStackLayout.Add(tileView);
        }

        CallOutTilesContainer.Content = new ScrollView
                                        {
                                            Orientation = ScrollOrientation.Horizontal,
                                            Content = horizontalStackLayout
                                        };
    }

    private void CreateGridContainer(List<DashboardCallOutSectionTileDesignModel> tiles)
    {
        var gridContainer = new Grid
                            {
                                ColumnSpacing = Spacing,
                                Margin = Margins
                            };
        for (var i = 0; i < tiles.Count; i++)
        {
            // One star column is added per tile in the same loop, so column i exists before the
            // tile is placed in it.
            gridContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var tileView = CreateLoyaltyCallOutTile(tiles[i]);
            gridContainer.Add(tileView, i, 0);
        }

        CallOutTilesContainer.Content = gridContainer;
    }

    private LoyaltyCallOutTile CreateLoyaltyCallOutTile(DashboardCallOutSectionTileDesignModel tileDesignModel)
    {
        return new LoyaltyCallOutTile
               {
                   BindingContext = tileDesignModel,
                   Command = CallOutCommand,
                   CommandParameter = tileDesignModel
               };
    }

    private void OnSignUpCommandPropertyChanged()
    {
        // Assigned directly to the button rather than through a binding, so the button only
        // changes when this property changes.
        LargePillButton.Command = SignUpCommand;
    }
}
