/*
 * Builds the tile's whole view tree in code and keeps it in step with two bindable properties.
 * AddressDesignModel is the main one: each new model fills both labels once, and the tile also
 * listens to that model's PropertyChanged so that a later IsSelected change repaints the
 * background. TileType only toggles the edit and delete row. All three taps bind their command and
 * parameter to the tile's own properties, so a command or address set after construction applies
 * to them without rebuilding anything.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Converters;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components.Delivery;

/// <summary>
/// One address of a list (Styles.AddressSuggestionTile): its street and, below, "City Postcode,
/// State"; a selected address takes the selected background. A tap runs TileClickedCommand with
/// the address. A Details tile (an address of the member) also offers edit and delete, which run
/// EditCommand and DeleteCommand with the address.
/// </summary>
public class AddressSuggestionTile : ContentView
{
    /// <summary>
    /// The callback passes both the old and the new model so that OnAddressChanged can move its
    /// PropertyChanged subscription. The labels are refreshed only when the model is replaced; a
    /// change to its street or city inside the same model does not reach them.
    /// </summary>
    public static readonly BindableProperty AddressDesignModelProperty =
        BindableProperty.Create(nameof(AddressDesignModel), typeof(AddressDesignModel), typeof(AddressSuggestionTile),
            propertyChanged: (bindable, oldValue, newValue) => ((AddressSuggestionTile)bindable).OnAddressChanged((AddressDesignModel?)oldValue, (AddressDesignModel?)newValue));

    /// <summary>
    /// The default is Suggestion. A property left at its default never raises this callback, which
    /// is why the constructor calls UpdateActions itself.
    /// </summary>
    public static readonly BindableProperty TileTypeProperty =
        BindableProperty.Create(nameof(TileType), typeof(AddressTileType), typeof(AddressSuggestionTile), AddressTileType.Suggestion,
            propertyChanged: (bindable, _, _) => ((AddressSuggestionTile)bindable).UpdateActions());

    public static readonly BindableProperty TileClickedCommandProperty =
        BindableProperty.Create(nameof(TileClickedCommand), typeof(ICommand), typeof(AddressSuggestionTile));

    public static readonly BindableProperty EditCommandProperty =
        BindableProperty.Create(nameof(EditCommand), typeof(ICommand), typeof(AddressSuggestionTile));

    public static readonly BindableProperty DeleteCommandProperty =
        BindableProperty.Create(nameof(DeleteCommand), typeof(ICommand), typeof(AddressSuggestionTile));

    private readonly Border _container;
    private readonly Label _streetLabel;
    private readonly Label _cityLabel;
    /// <summary>
    /// Hidden from the start, and made visible by UpdateActions only for a Details tile.
    /// </summary>
    private readonly HorizontalStackLayout _actions;

    public AddressSuggestionTile()
    {
        var style = Styles.AddressSuggestionTile;

        // Each label truncates on a single line, so a long street or city cannot make the tile
        // taller than two rows of text.
        _streetLabel = new Label { Style = style.StreetDescriptionLabelStyle, TextColor = style.StreetDescriptionLabelColor, LineBreakMode = LineBreakMode.TailTruncation };
        _cityLabel = new Label { Style = style.CityDescriptionLabelStyle, TextColor = style.CityDescriptionLabelColor, LineBreakMode = LineBreakMode.TailTruncation };

        var editLabel = new Label { Style = style.NameLabelStyle, TextColor = style.NameLabelColor, VerticalOptions = LayoutOptions.Center, Text = TextResources.AddressSuggestionTileEditText };
        editLabel.GestureRecognizers.Add(CreateTap(nameof(EditCommand)));
        var deleteImage = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center, Source = SvgPaths.CircleIconButtonBin };
        deleteImage.GestureRecognizers.Add(CreateTap(nameof(DeleteCommand)));
        _actions = new HorizontalStackLayout { Spacing = 12, IsVisible = false, Children = { editLabel, deleteImage } };

        // The Star column gives the text whatever width is left, and the Auto column is sized to
        // fit the edit and delete row.
        var grid = new Grid
        {
            ColumnSpacing = 12,
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
        };
        grid.Add(new VerticalStackLayout { Spacing = 2, Children = { _streetLabel, _cityLabel } }, 0, 0);
        grid.Add(_actions, 1, 0);

        _container = new Border
        {
            Padding = new Thickness(16, 12),
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 8 },
            Content = grid,
        };
        // This tap is on the Border that wraps the whole grid, so a tap anywhere on the tile
        // counts.
        _container.GestureRecognizers.Add(CreateTap(nameof(TileClickedCommand)));
        Content = _container;

        // This gives the initial hidden or visible state for the default TileType, because that
        // default raises no callback.
        UpdateActions();
    }

    public AddressDesignModel? AddressDesignModel
    {
        get => (AddressDesignModel?)GetValue(AddressDesignModelProperty);
        set => SetValue(AddressDesignModelProperty, value);
    }

    public AddressTileType TileType
    {
        get => (AddressTileType)GetValue(TileTypeProperty);
        set => SetValue(TileTypeProperty, value);
    }

    public ICommand? TileClickedCommand
    {
        get => (ICommand?)GetValue(TileClickedCommandProperty);
        set => SetValue(TileClickedCommandProperty, value);
    }

    public ICommand? EditCommand
    {
        get => (ICommand?)GetValue(EditCommandProperty);
        set => SetValue(EditCommandProperty, value);
    }

    public ICommand? DeleteCommand
    {
        get => (ICommand?)GetValue(DeleteCommandProperty);
        set => SetValue(DeleteCommandProperty, value);
    }

    /// <summary>
    /// A tap that runs the named command of this tile with the tile's address.
    /// </summary>
    private TapGestureRecognizer CreateTap(string commandName)
    {
        var tap = new TapGestureRecognizer();
        // The source is the tile itself, not its BindingContext, so the path resolves against this
        // tile's own command properties. Replacing EditCommand, DeleteCommand or
        // TileClickedCommand later updates the tap as well.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandName, source: this));
        // The parameter is the current address, so a tile with no address runs its commands with
        // null.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(AddressDesignModel), source: this));
        return tap;
    }

    private void OnAddressChanged(AddressDesignModel? oldAddress, AddressDesignModel? newAddress)
    {
        // Unsubscribing here stops a model that has been replaced from still repainting this tile
        // when its IsSelected changes.
        if (oldAddress is not null)
        {
            oldAddress.PropertyChanged -= OnAddressPropertyChanged;
        }

        if (newAddress is not null)
        {
            newAddress.PropertyChanged += OnAddressPropertyChanged;
        }

        // The label falls back to FormattedAddress when Street is null. With no model at all, both
        // sides are null and the label is left empty.
        _streetLabel.Text = newAddress?.Address.Street ?? newAddress?.Address.FormattedAddress;
        // A null model is passed straight to the converter, so whatever the converter returns for
        // null is what the city label shows.
        _cityLabel.Text = (string?)new AddressSuggestionToCityDescriptionConverter().Convert(newAddress, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
        // This also resets the background when the new model is null or not selected, so a reused
        // tile does not keep a previous selection.
        UpdateSelection();
    }

    private void OnAddressPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any other property change on the model is ignored here.
        if (e.PropertyName == nameof(AddressDesignModel.IsSelected))
        {
            UpdateSelection();
        }
    }

    private void UpdateSelection()
    {
        // The `is true` test treats a missing model the same as an unselected one, giving a
        // transparent background.
        _container.BackgroundColor = AddressDesignModel?.IsSelected is true
            ? Styles.AddressSuggestionTile.SelectedBackgroundColor
            : Microsoft.Maui.Graphics.Colors.Transparent;
    }

    /// <summary>
    /// Only Details shows the actions; Suggestion, or any other value, hides them.
    /// </summary>
    private void UpdateActions() => _actions.IsVisible = TileType == AddressTileType.Details;
}
