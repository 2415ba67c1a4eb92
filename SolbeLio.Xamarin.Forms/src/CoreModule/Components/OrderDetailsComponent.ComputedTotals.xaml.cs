/*
 * Adds state to the order details view, and derives order totals and display flags from it through
 * computed properties. The helper sums item and surcharge amounts, and the configuration class
 * turns order and tier data into nullable show flags.
 */
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using NORRATEC.Extensions;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using SolbeLio.Xamarin.Forms.CoreModule.Resources;
using Xamarin.Forms;
using static SolbeLio.Xamarin.Forms.CoreModule.Components.OrderDetailsHelperComputed;
using System.Linq;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    public partial class OrderDetailsComponent : ContentView
    {

        public OrderDetailsHelperComputed OrderTotals { get; set; } = new OrderDetailsHelperComputed();

        /// <summary>
        /// Both attributes keep the order model out of XML and System.Text.Json serialization.
        /// </summary>
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public OnlineOrderModel? OnlineOrderDetails { get; set; }

        public OrderDetailsConfigurationsComputed Configs { get; set; } = new OrderDetailsConfigurationsComputed();

        [XmlIgnore]
        [JsonIgnore]
        public IList<PointsRequestDtoV2>? PointsItems { get; set; }

        public bool? IsConfigExternalNote { get; set; }
    }

    public partial class OrderDetailsHelperComputed
    {

        public IList<OnlineOrderItemModel?>? OrderItems => OrderDetails?.OnlineOrderItems;
        /// <summary>
        /// Null item totals are skipped by the nullable Sum, and a null Items yields 0, so items
        /// worth 10, null and 5.5 give 15.5.
        /// </summary>
        public double? Subtotal => Items?.Select(s => s?.GetTotalValue())?.Sum() ?? 0;
        public double? Feestotal => Surcharges?.Sum(f => f?.DisplayedAmount);
        /// <summary>
        /// A null Surcharges makes Feestotal null, and the lifted addition then makes the total
        /// null even when Subtotal is set.
        /// </summary>
        public double? Totaltotal => Subtotal + Feestotal;

    }

    public partial class OrderDetailsConfigurationsComputed
    {
        public bool? ShowSurcharge => OrderDetails?.GetShowSurcharges(_CorporateConfigs);
        public bool? ShowRewardPointsOnOrders => RewardClubTier != null;
        public bool? ShowPromotion => OrderDetails?.PromotionId != null;
        /// <summary>
        /// A null order or null request list makes the lifted comparison false, not null.
        /// </summary>
        public bool? ShowPoints =>  OrderDetails?.PointsRedemptionRequests?.Count() > 0;


    }
}
