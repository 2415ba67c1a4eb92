namespace SolbeLio.Maui.RewardsModule.Components;

using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

/// <summary>
/// Small reward tile assets view.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SmallRewardTile
{
    /// <summary>
    /// Command property.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SmallRewardTile, ICommand>(view => view.Command, null, BindingMode.OneWay);

    /// <summary>
    /// CommandParameter property.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SmallRewardTile, object>(view => view.CommandParameter, null, BindingMode.OneWay);

    /// <summary>
    /// ProductName property.
    /// </summary>
    public static readonly BindableProperty ProductNameProperty = BindablePropertyExtensions.CreateBindableProperty<SmallRewardTile, string>(view => view.ProductName, null, BindingMode.OneWay);

    /// <summary>
    /// Image property.
    /// </summary>
    public static readonly BindableProperty ImageProperty = BindablePropertyExtensions.CreateBindableProperty<SmallRewardTile, Uri>(view => view.Image, null, BindingMode.OneWay);

    /// <summary>
    /// ExpiryDate property.
    /// </summary>
    public static readonly BindableProperty ExpiryDateProperty = BindablePropertyExtensions.CreateBindableProperty<SmallRewardTile, DateTime?>(view => view.ExpiryDate, default(DateTime?), BindingMode.OneWay);

    /// <summary>
    /// Initializes a new instance of the <see cref="SmallRewardTile"/> class.
    /// </summary>
    public SmallRewardTile()
    {
        // The XAML sets the inner Grid's BindingContext to a new SmallRewardTileStyle, so every
        // binding to a tile property must name this view as its Source; a plain binding would
        // resolve against the style object instead.
        this.InitializeComponent();
    }

    /// <summary>
    /// Gets or sets the image.
    /// </summary>
    public Uri? Image
    {
        // Passed straight to the image view's Source; null leaves the image area showing only its
        // background colour.
        get => (Uri?)this.GetValue(ImageProperty);
        set => this.SetValue(ImageProperty, value);
    }

    /// <summary>
    /// Gets or sets the command.
    /// </summary>
    public ICommand? Command
    {
        // A tap anywhere on the tile runs this command with CommandParameter; when it is null the
        // tap does nothing.
        get => (ICommand?)this.GetValue(CommandProperty);
        set => this.SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the command parameter.
    /// </summary>
    public object? CommandParameter
    {
        get => this.GetValue(CommandParameterProperty);
        set => this.SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Gets or sets the product name.
    /// </summary>
    public string? ProductName
    {
        get => (string?)this.GetValue(ProductNameProperty);
        set => this.SetValue(ProductNameProperty, value);
    }

    /// <summary>
    /// Gets or sets the expiry date.
    /// </summary>
    public DateTime? ExpiryDate
    {
        // Null shows an empty expiry label; a value is formatted with the short date pattern "d"
        // of the current culture.
        get => (DateTime?)this.GetValue(ExpiryDateProperty);
        set => this.SetValue(ExpiryDateProperty, value);
    }
}
