/*
 * A Xamarin.Forms view whose constructor loads its XAML layout and whose current count, purchase
 * quantity and image URL are bindable properties, so pages can set or bind the tile's data. Each
 * CLR property reads and writes through its static BindableProperty, so bindings and direct
 * assignment share one stored value.
 */
using System;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components
{
    [XamlFilePath("RewardsModule/Components/LoyaltyPointsCountTile.xaml")]
    public partial class LoyaltyPointsCountTile : ContentView
    {
        public int CurrentCount
        {
            // The cast unboxes the stored value, so this property must hold an int.
            get => (int)GetValue(CurrentCountProperty);
            set => SetValue(CurrentCountProperty, value);
        }

        public int PurchaseQuantity
        {
            get => (int)GetValue(PurchaseQuantityProperty);
            set => SetValue(PurchaseQuantityProperty, value);
        }        
        
        public Uri ImageUrl
        {
            get => (Uri)GetValue(ImageUrlProperty);
            set => SetValue(ImageUrlProperty, value);
        }

        public LoyaltyPointsCountTile()
        {
            // Loads the XAML layout named in XamlFilePath.
            InitializeComponent();
        }

        /// <summary>
        /// Created from a lambda that selects the matching CLR property, as are the other two
        /// fields.
        /// </summary>
        public static readonly BindableProperty CurrentCountProperty =
            BindablePropertyExtensions.CreateBindableProperty((LoyaltyPointsCountTile view) => view.CurrentCount);

        public static readonly BindableProperty ImageUrlProperty =
        BindablePropertyExtensions.CreateBindableProperty((LoyaltyPointsCountTile view) => view.ImageUrl);

        public static readonly BindableProperty PurchaseQuantityProperty =
            BindablePropertyExtensions.CreateBindableProperty((LoyaltyPointsCountTile view) => view.PurchaseQuantity);
    }
}
