/*
 * A XAML-backed Xamarin.Forms content view that exposes one bindable decimal, so a parent page can
 * bind a value into it.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class CartGuestDiscountDollarsComponent : ContentView
    {
        /// <summary>
        /// Registered with a lambda that selects PointsToBeAccrued. The value starts at zero and
        /// uses one-way binding, so changes flow from the source into the view.
        /// </summary>
        public static readonly BindableProperty PointsToBeAccruedProperty =
            BindablePropertyExtensions.CreateBindableProperty<CartGuestDiscountDollarsComponent, decimal>(
                view => view.PointsToBeAccrued, decimal.Zero, BindingMode.OneWay);

        public decimal PointsToBeAccrued
        {
            // Reads from the bindable store, so bound values show up here. The cast matches the
            // decimal type registered above.
            get { return (decimal)GetValue(PointsToBeAccruedProperty); }
            set { SetValue(PointsToBeAccruedProperty, value); }
        }

        public CartGuestDiscountDollarsComponent()
        {
            // Loads the paired XAML markup. Without this call, the view has no visual content.
            InitializeComponent();
        }
    }
}
