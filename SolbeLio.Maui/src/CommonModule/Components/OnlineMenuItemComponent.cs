/*
 * Builds the whole tile in code in the constructor and keeps its child views in fields. Each
 * bindable property's change callback pushes the new value straight into those views, so apart
 * from the tap recognizer and the dietary badges there are no bindings inside the tile. Properties
 * whose views depend on two values share one update method. Default values do not raise change
 * callbacks, so the constructor sets the initial state, and it must match those defaults: icon,
 * heart, sold-out, price and time hidden, small height.
 */
using System.Windows.Input;
using ApiService.DTO.Dietary;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Tags;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CommonModule.Components;

/// <summary>
/// A product tile of the menu: the picture (with its brand icon tinted IconColor, and the
/// favourite heart for a favourite), the dietary tags, the name, the price while IsPriceVisible
/// and the preparation time when there is one. An unavailable product is dimmed and marked sold
/// out. A tap runs Command with CommandParameter. The large size has the taller picture.
/// </summary>
public class OnlineMenuItemComponent : ContentView
{
    /// <summary>
    /// These are the picture heights for the two sizes; the constructor starts at SmallImageHeight
    /// to match Size's default.
    /// </summary>
    private const double SmallImageHeight = 100;
    private const double LargeImageHeight = 150;

    /// <summary>
    /// Each property is made through Create below, whose lambda receives the tile and the typed new
    /// value. Command and CommandParameter pass no callback because the tap recognizer binds to
    /// them directly.
    /// </summary>
    public static readonly BindableProperty ProductNameProperty = Create<string?>(nameof(ProductName), null, (c, v) => c._nameLabel.Text = v);
    public static readonly BindableProperty ImageProperty = Create<object?>(nameof(Image), null, (c, v) => c._image.Source = ToImageSource(v));
    /// <summary>
    /// IconImage and IconColor both call UpdateIcon, which reads both current values, so setting
    /// them in either order ends in the same state.
    /// </summary>
    public static readonly BindableProperty IconImageProperty = Create<object?>(nameof(IconImage), null, (c, v) => c.UpdateIcon());
    public static readonly BindableProperty IconColorProperty = Create<Color?>(nameof(IconColor), null, (c, v) => c.UpdateIcon());
    public static readonly BindableProperty DietaryTagsProperty = Create<IEnumerable<DietaryTag>?>(nameof(DietaryTags), null, (c, v) => BindableLayout.SetItemsSource(c._dietaryTags, v));
    /// <summary>
    /// Price and IsPriceVisible both go through UpdatePrice, because the label's visibility depends
    /// on both values.
    /// </summary>
    public static readonly BindableProperty PriceProperty = Create<decimal?>(nameof(Price), null, (c, _) => c.UpdatePrice());
    public static readonly BindableProperty IsPriceVisibleProperty = Create(nameof(IsPriceVisible), true, (c, _) => c.UpdatePrice());
    public static readonly BindableProperty PreparationTimeMinutesProperty = Create<int?>(nameof(PreparationTimeMinutes), null, (c, _) => c.UpdatePreparationTime());
    public static readonly BindableProperty IsAvailableProperty = Create(nameof(IsAvailable), true, (c, _) => c.UpdateAvailability());
    public static readonly BindableProperty IsFavouriteProperty = Create(nameof(IsFavourite), false, (c, v) => c._favouriteImage.IsVisible = v);
    public static readonly BindableProperty SizeProperty = Create(nameof(Size), OnlineMenuItemComponentSize.Small, (c, v) => c._imageContainer.HeightRequest = v == OnlineMenuItemComponentSize.Large ? LargeImageHeight : SmallImageHeight);
    public static readonly BindableProperty CommandProperty = Create<ICommand?>(nameof(Command), null, null);
    public static readonly BindableProperty CommandParameterProperty = Create<object?>(nameof(CommandParameter), null, null);

    private readonly Border _imageContainer;
    private readonly Image _image;
    private readonly TintableImage _iconImage;
    private readonly Image _favouriteImage;
    private readonly Label _soldOutLabel;
    private readonly HorizontalStackLayout _dietaryTags;
    private readonly Label _nameLabel;
    private readonly Label _priceLabel;
    private readonly Label _preparationTimeLabel;

    public OnlineMenuItemComponent()
    {
        // Colours, text styles, sold-out text and the shadow are read from the shared style set
        // once, when the tile is built.
        var style = Styles.OnlineMenuItemComponent;

        _image = new Image { Aspect = Aspect.AspectFill };
        _iconImage = new TintableImage { IsVisible = false, WidthRequest = 24, HeightRequest = 24, Margin = 8, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start };
        _favouriteImage = new Image { IsVisible = false, WidthRequest = 20, HeightRequest = 20, Margin = 8, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Source = SvgPaths.FavoriteHeartSelected };
        _soldOutLabel = new Label
        {
            IsVisible = false,
            Padding = new Thickness(8, 2),
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Style = style.SoldOutTextStyle,
            TextColor = style.SoldOutTextColor,
            BackgroundColor = style.SoldOutBackgroundColor,
            Text = TextResources.OrderPageMenuItemUnavailableText,
        };
        // A zero stroke with a rounded shape rounds the image area's corners without a visible
        // outline. The Grid stacks picture, icon, heart and sold-out label in one cell, drawn in
        // that order.
        _imageContainer = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 10 },
            BackgroundColor = style.ImageBackgroundColor,
            Shadow = style.Shadow,
            HeightRequest = SmallImageHeight,
            Content = new Grid { Children = { _image, _iconImage, _favouriteImage, _soldOutLabel } },
        };

        _dietaryTags = new HorizontalStackLayout { Spacing = 4 };
        // BindableLayout makes each generated badge's binding context its item, so binding
        // DietaryTag to Binding.SelfPath hands the badge the tag itself.
        BindableLayout.SetItemTemplate(_dietaryTags, new DataTemplate(() =>
        {
            var badge = new DietaryTagBadge();
            badge.SetBinding(DietaryTagBadge.DietaryTagProperty, new Binding(Binding.SelfPath));
            return badge;
        }));

        _nameLabel = new Label { Style = style.NameTextStyle, TextColor = style.NameTextColor, MaxLines = 2, LineBreakMode = LineBreakMode.TailTruncation };
        _priceLabel = new Label { Style = style.PriceTextStyle, TextColor = style.PriceTextColor, IsVisible = false };
        // The preparation time reuses the price's text style and colour.
        _preparationTimeLabel = new Label { Style = style.PriceTextStyle, TextColor = style.PriceTextColor, IsVisible = false };

        Content = new VerticalStackLayout
        {
            Spacing = 6,
            Children = { _imageContainer, _dietaryTags, _nameLabel, _priceLabel, _preparationTimeLabel },
        };

        // The recognizer sits on the whole tile, so a tap anywhere on it runs the command bound
        // from this tile's own properties.
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        GestureRecognizers.Add(tap);
    }

    public string? ProductName { get => (string?)GetValue(ProductNameProperty); set => SetValue(ProductNameProperty, value); }

    /// <summary>
    /// The picture: an address (text or Uri) or an image source.
    /// </summary>
    public object? Image { get => GetValue(ImageProperty); set => SetValue(ImageProperty, value); }

    public object? IconImage { get => GetValue(IconImageProperty); set => SetValue(IconImageProperty, value); }

    public Color? IconColor { get => (Color?)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }

    public IEnumerable<DietaryTag>? DietaryTags { get => (IEnumerable<DietaryTag>?)GetValue(DietaryTagsProperty); set => SetValue(DietaryTagsProperty, value); }

    public decimal? Price { get => (decimal?)GetValue(PriceProperty); set => SetValue(PriceProperty, value); }

    public bool IsPriceVisible { get => (bool)GetValue(IsPriceVisibleProperty); set => SetValue(IsPriceVisibleProperty, value); }

    public int? PreparationTimeMinutes { get => (int?)GetValue(PreparationTimeMinutesProperty); set => SetValue(PreparationTimeMinutesProperty, value); }

    public bool IsAvailable { get => (bool)GetValue(IsAvailableProperty); set => SetValue(IsAvailableProperty, value); }

    public bool IsFavourite { get => (bool)GetValue(IsFavouriteProperty); set => SetValue(IsFavouriteProperty, value); }

    public OnlineMenuItemComponentSize Size { get => (OnlineMenuItemComponentSize)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

    /// <summary>
    /// Wraps BindableProperty.Create so that callbacks receive a typed value; a null callback
    /// registers no propertyChanged handler at all. The cast expects the new value to match T, and
    /// for nullable T a null passes through.
    /// </summary>
    private static BindableProperty Create<T>(string name, T defaultValue, Action<OnlineMenuItemComponent, T>? changed) =>
        BindableProperty.Create(name, typeof(T), typeof(OnlineMenuItemComponent), defaultValue,
            propertyChanged: changed is null ? null : (bindable, _, newValue) => changed((OnlineMenuItemComponent)bindable, (T)newValue!));

    /// <summary>
    /// A non-empty string becomes an image source through ImageSource's implicit conversion from
    /// string. An empty string, null or any other type gives null, which UpdateIcon treats as
    /// having no icon.
    /// </summary>
    private static ImageSource? ToImageSource(object? value) => value switch
    {
        ImageSource imageSource => imageSource,
        Uri uri => ImageSource.FromUri(uri),
        string { Length: > 0 } text => text,
        _ => null
    };

    private void UpdateIcon()
    {
        _iconImage.Source = ToImageSource(IconImage);
        _iconImage.TintColor = IconColor;
        // The icon shows only when its source resolved, so a colour without an image shows
        // nothing.
        _iconImage.IsVisible = _iconImage.Source is not null;
    }

    private void UpdatePrice()
    {
        _priceLabel.IsVisible = IsPriceVisible && Price.HasValue;
        // The text follows Price whatever IsPriceVisible is; a null Price clears it.
        _priceLabel.Text = Price.HasValue ? string.Format(TextResources.PriceFormattedText, Price.Value) : null;
    }

    private void UpdatePreparationTime()
    {
        // Comparing a null int? with > gives false, so null, 0 and negative minutes all hide the
        // label and clear its text. A value of 15 shows PreparationTimeMinutesText formatted with
        // 15.
        _preparationTimeLabel.IsVisible = PreparationTimeMinutes > 0;
        _preparationTimeLabel.Text = PreparationTimeMinutes > 0
            ? string.Format(TextResources.PreparationTimeMinutesText, PreparationTimeMinutes.Value)
            : null;
    }

    private void UpdateAvailability()
    {
        _soldOutLabel.IsVisible = !IsAvailable;
        // Only the picture is dimmed to half opacity; the sold-out label is a sibling in the same
        // cell, so it stays fully opaque.
        _image.Opacity = IsAvailable ? 1 : 0.5;
    }
}
