/*
 * Holds the look of order-related cards and tiles as positional records nested in the Styles
 * record. Each text element gets a Style paired with its own Color, and the cards also carry a
 * background and a shadow. Every parameter has a default, so callers can set only the parts they
 * need by named arguments and derive variants with `with`. Any Style left out is null. Records
 * compare by value, so two instances with equal members are equal.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.PancakeView;
    using global::Xamarin.Forms.Xaml;

    public abstract partial record Styles
    {
        /// <summary>
        /// Style for the card of a past order: background, shadow and a separator color, then a
        /// style and color pair for the order id, title, location, address, items count and total
        /// items.
        /// </summary>
        public record PastOrderCardComponentStyle( Color BackgroundColor = default
                                                 , DropShadow Shadow = default
                                                 , Color SeparatorColor = default
                                                 , Style OrderIdTextStyle = default
                                                 , Color OrderIdTextColor = default
                                                 , Style TitleTextStyle = default
                                                 , Color TitleTextColor = default
                                                 , Style LocationTextStyle = default
                                                 , Color LocationTextColor = default
                                                 , Style AddressTextStyle = default
                                                 , Color AddressTextColor = default
                                                 , Style ItemsCountTextStyle = default
                                                 , Color ItemsCountTextColor = default
                                                 , Style TotalItemsTextStyle = default
                                                 , Color TotalItemsTextColor = default
            );

        /// <summary>
        /// Style for the card of the order just placed. Unlike the past-order card, it has a
        /// header, a description and a pickup date, and no separator color.
        /// </summary>
        public record CurrentlyPlacedOrderCard( Color BackgroundColor = default
                                              , DropShadow Shadow = default
                                              , Style HeaderTextStyle = default
                                              , Color HeaderTextColor = default
                                              , Style OrderIdTextStyle = default
                                              , Color OrderIdTextColor = default
                                              , Style LocationTextStyle = default
                                              , Color LocationTextColor = default
                                              , Style DescriptionTextStyle = default
                                              , Color DescriptionTextColor = default
                                              , Style PickupDateTextStyle = default
                                              , Color PickupDateTextColor = default
            );

        /// <summary>
        /// Holds only text settings, with no background or shadow: pairs for the selected location,
        /// the location's friendly name and the address.
        /// </summary>
        public record OrderConfigComponentStyle( Style SelectedLocationTextStyle = default
                                              , Color SelectedLocationTextColor = default
                                              , Style LocationFriendlyNameTextStyle = default
                                              , Color LocationFriendlyNameTextColor = default
                                              , Style AddressTextStyle = default
                                              , Color AddressTextColor = default
            );

        /// <summary>
        /// Style for a promotion tile: two style and color pairs, for title and description.
        /// </summary>
        public record PromotionTileStyle( Style TitleTextStyle = default
                                        , Color TitleTextColor = default
                                        , Style DescriptionTextStyle = default
                                        , Color DescriptionTextColor = default
            );
    }
}
