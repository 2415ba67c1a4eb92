/*
 * Declares the bindable inputs of a payment method tile: the model it shows, the commands for
 * selecting and deleting, and a tile type. Each property below reads and writes through GetValue
 * and SetValue on its static BindableProperty, so values from XAML, from bindings or from code
 * share one store.
 */
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile
    {
        #region Properties

        /// <summary>
        /// Defaults to null, so the tile has no model until one is bound. TwoWay lets a value
        /// assigned on the tile flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty PaymentMethodDesignModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, SolbeLioPaymentMethodDesignModel?>(
                view => view.PaymentMethodDesignModel,
                null, 
                BindingMode.TwoWay);
        
        /// <summary>
        /// Null by default, so selecting does nothing until a command is bound.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = 
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, ICommand?>(
                (@this) => @this.SelectCommand, null, BindingMode.TwoWay);
        
        /// <summary>
        /// Also null by default, so delete has no action until a command is bound.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty = 
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, ICommand?>(
                (@this) => @this.DeleteCommand, null, BindingMode.TwoWay);

        /// <summary>
        /// Select shows the selection indicator, Remove the delete button.
        /// </summary>
        public static readonly BindableProperty TileTypeProperty =
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, PaymentMethodTileType>(
                (@this) => @this.TileType, PaymentMethodTileType.Select);

        public SolbeLioPaymentMethodDesignModel? PaymentMethodDesignModel
        {
            get => (SolbeLioPaymentMethodDesignModel?)GetValue(PaymentMethodDesignModelProperty);
            set => SetValue(PaymentMethodDesignModelProperty, value);
        }

        public ICommand? SelectCommand
        {
            get => (ICommand?)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        public ICommand? DeleteCommand
        {
            get => (ICommand?)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        /// <summary>
        /// Reads Select when nothing has been set, because that is the property's default.
        /// </summary>
        public PaymentMethodTileType TileType
        {
            get => (PaymentMethodTileType)GetValue(TileTypeProperty);
            set => SetValue(TileTypeProperty, value);
        }

        #endregion
    }
}
