/*
 * Shows an online order item's price in PriceLabel, with the label's text and color set from the
 * item whenever the OrderItem bindable property changes. The property's change callback passes the
 * new item to OnOrderItemChanged. There, a reward redemption with no error takes precedence, then
 * a positive price, then the free-item text.
 */
using ApiService.DTO.OnlineOrder;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Toolbox.Extensions;
using SolbeLio.CoreModule.Resources;
using System.Linq;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using ApiService.DTO.Enums;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDetailsItemTile : ContentView {

        /// <summary>
        /// The change callback receives the tile, old and new values as a tuple and forwards only
        /// the new item.
        /// </summary>
        public static readonly BindableProperty OrderItemProperty
            = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsItemTile, OnlineOrderItemModel>(
                nameof(OrderItem),
                propertyChanged: tuple => {
                    var (recyclerView, oldValue, newValue) = tuple;
                    recyclerView.OnOrderItemChanged(newValue);
                }
            );


        public static readonly BindableProperty ShowPointsProperty
            = BindablePropertyExtensions.CreateBindableProperty<OrderDetailsItemTile, bool>(
                nameof(ShowPoints));


        public OnlineOrderItemModel OrderItem {
            get => (OnlineOrderItemModel)GetValue(OrderItemProperty);
            set => SetValue(OrderItemProperty, value);
        }
        public bool ShowPoints {
            get => (bool)GetValue(ShowPointsProperty);
            set => SetValue(ShowPointsProperty, value);
        }



        public OrderDetailsItemTile() {
            InitializeComponent();
        }

        /// <summary>
        /// A null item clears the label text but leaves its previous TextColor in place.
        /// </summary>
        private void OnOrderItemChanged(OnlineOrderItemModel orderItem) {

            if (orderItem == null) {
                PriceLabel.Text = string.Empty;
                return;
            }

            // Comparing with true makes a null RewardRedemptions collection count as not rewarded.
            var isRewarded = orderItem.RewardRedemptions?.Any(rewardRedemption => rewardRedemption.Result.Error == RewardRedemptionError.NoError) == true;
            // A non-null UpsellPrice replaces InitialUnitPrice.
            var price = orderItem.UpsellPrice ?? orderItem.InitialUnitPrice;

            // For example, an item that is not rewarded gets the free text at price 0 and
            // PriceFormattedText filled with 2.5 at price 2.5.
            PriceLabel.Text = isRewarded ? TextResources.OrderDetailsItemTileRewardText
                : (price > 0) ? string.Format(TextResources.PriceFormattedText, price)
                : TextResources.OrderDetailsItemTileFreeText;
            // Free items reuse the reward color, so only a positive price on an item that is not
            // rewarded gets PriceTextColor.
            PriceLabel.TextColor = (isRewarded) ? Styles.OrderDetailsItemTile.PriceRewardTextColor
                : (price > 0) ? Styles.OrderDetailsItemTile.PriceTextColor
                : Styles.OrderDetailsItemTile.PriceRewardTextColor;
        }

}
}
