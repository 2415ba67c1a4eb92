/*
 * Displays a delivery address tile whose address model and tap command are bindable properties, so
 * a parent view can supply both through data binding.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.DesignModels;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Delivery;

public partial class DeliveryAddressTile : ContentView
{
    #region Fields

    /// <summary>
    /// One-way binding by default: source changes flow into the tile, but values set on the tile
    /// are not pushed back to the source.
    /// </summary>
    public static readonly BindableProperty AddressModelProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressTile, AddressDesignModel>(view => view.AddressModel, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty TappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressTile, ICommand>(view => view.TappedCommand, defaultBindingMode: BindingMode.OneWay);

    #endregion Fields

    #region Properties

    public AddressDesignModel AddressModel
    {
        get
        {
            return (AddressDesignModel)GetValue(AddressModelProperty);
        }
        set
        {
            SetValue(AddressModelProperty, value);
        }
    }

    /// <summary>
    /// This class only stores the command for binding and never executes it itself.
    /// </summary>
    public ICommand TappedCommand
    {
        get
        {
            return (ICommand)GetValue(TappedCommandProperty);
        }
        set
        {
            SetValue(TappedCommandProperty, value);
        }
    }

    #endregion Properties

    #region Constructors

    public DeliveryAddressTile()
    {
        // Builds the child views declared in the XAML markup; without this call the tile shows no
        // content.
        InitializeComponent();
    }

    #endregion Constructors
}
