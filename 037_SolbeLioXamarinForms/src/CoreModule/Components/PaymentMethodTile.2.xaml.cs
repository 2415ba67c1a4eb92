using SolbeLio.CoreModule.DesignModels;
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    public partial class PaymentMethodTile
    {
        #region Properties

        /// <summary>
        /// Bindable backing store for the tile's payment method; defaults to null, so the tile must
        /// handle having no method bound. TwoWay lets a value set on the tile flow back to the
        /// screen's source.
        /// </summary>
        public static readonly BindableProperty PaymentMethodDesignModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, SolbeLioPaymentMethodDesignModel?>(
                view => view.PaymentMethodDesignModel,
                null, 
                BindingMode.TwoWay);
        
        /// <summary>
        /// Select command defaults to null; TwoWay propagates a replaced command back to the
        /// source.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = 
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, ICommand?>(
                (@this) => @this.SelectCommand, null, BindingMode.TwoWay);
        
        public static readonly BindableProperty DeleteCommandProperty = 
            BindablePropertyExtensions.CreateBindableProperty<PaymentMethodTile, ICommand?>(
                (@this) => @this.DeleteCommand, null, BindingMode.TwoWay);

        #endregion
    }
}
