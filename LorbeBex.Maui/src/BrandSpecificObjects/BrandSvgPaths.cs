/*
 * Supplies the brand's image names by overriding the protected string properties declared on
 * SvgPaths, so the base type declares each slot and this subclass fills it with one lowercase,
 * underscore-separated name. Every value comes from a get-only auto-property, so it is fixed when
 * the object is constructed and cannot be changed later. Most properties carry a literal
 * initializer. Eight of them (the inverted add button and the seven wallet icons) have no
 * initializer and so return null.
 */
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.Maui.BrandSpecificObjects
{
    /// <summary>
    /// Being sealed, no further subclass can override these names again; a different set of names
    /// needs its own SvgPaths subclass.
    /// </summary>
    public sealed class BrandSvgPaths : SvgPaths
    {
        /// <summary>
        /// A get-only auto-property with an initializer stores its string once during construction
        /// and has no setter, so neither this class nor the base can reassign it afterwards.
        /// </summary>
        protected override string SuccessTickInner { get; } = "green_tick";

        protected override string AlertIndicatorInner {get ;} = "alert_indicator";

        protected override string PadlockInner { get; } = "gray_padlock";

        protected override string ShowPasswordIconInner { get; } = "show_password_icon"; 

        protected override string HidePasswordIconInner { get; } = "hide_password_icon";

        protected override string ValidationRuleValidImageInner { get; } = "validation_rule_valid_image";

        protected override string ValidationRuleInvalidImageInner { get; } = "validation_rule_invalid_image";

        protected override string CheckBoxTickInner { get; } = "check_box_tick";

        protected override string MenuFlowTickInner { get; } = "menu_flow_tick";

        protected override string TagSuccessTickInner { get; } = "tag_success_tick";

        protected override string CircleIconButtonBinInner { get; } = "circle_icon_button_bin";

        protected override string CircleIconButtonAddInner { get; } = "circle_icon_button_add";

        /// <summary>
        /// The returned string spells out favourite while the property says Fav; renaming the
        /// property leaves the string untouched, and only the string is returned.
        /// </summary>
        protected override string CircleIconButtonFavInner { get; } = "circle_icon_button_favourite";

        /// <summary>
        /// With no initializer and no setter, this property returns null for the whole lifetime of
        /// the object, so whatever reads it receives null rather than a name.
        /// </summary>
        protected override string InvertedCircleIconButtonAddInner { get; }

        protected override string ExclamationPointAlertIndicatorInner { get; } = "exclamation_point_alert_indicator";

        protected override string LocationIndicatorInner { get; } = "location_indicator";

        protected override string ElementPrimaryColoredRightArrowInner { get; } = "element_primary_colored_right_arrow";

        protected override string ExternalLinkIconInner { get; } = "external_link_icon";

        protected override string FavoriteHeartSelectedInner { get; } = "favorite_heart_selected";
        protected override string FavoriteHeartUnselectedInner { get; } = "favorite_heart_unselected";
        protected override string MagnifierInner { get; } = "magnifier";
        protected override string ExpanderDownArrowInner { get; } = "expander_down_arrow";
        protected override string SearchNoHistoryInner { get; } = "search_no_history";
        /// <summary>
        /// The names returned here say star rather than rate icon; the empty and filled variants
        /// differ only in their empty_ and filled_ prefixes.
        /// </summary>
        protected override string EmptyOrderFeedbackRateIconInner { get; } = "empty_order_feedback_star";
        protected override string FilledOrderFeedbackRateIconInner { get; } = "filled_order_feedback_star";
        protected override string CallIconInner { get; } = "call_icon";
        protected override string ContactIconInner { get; } = "contact_icon";
        protected override string DirectionsIconInner { get; } = "directions_icon";
        protected override string EmptyCartIconInner { get; } = "empty_cart_icon";
        protected override string CircleIconButtonRemoveInner { get; } = "circle_icon_button_remove";
        protected override string MyDetailsIconInner { get; } = "my_details_icon";
        /// <summary>
        /// Unlike most of its neighbours, this value has no _icon suffix; the string is returned
        /// exactly as written and is not derived from the property name.
        /// </summary>
        protected override string MyAddressesIconInner { get; } = "my_addresses";
        protected override string MyPermissionsIconInner { get; } = "my_permissions_icon";
        protected override string DeleteAccountIconInner { get; } = "delete_account_icon";
        protected override string EditPasswordIconInner { get; } = "edit_password_icon";
        protected override string HelpSupportIconInner { get; } = "help_support_icon";
        protected override string LegalIconInner { get; } = "legal_icon";
        protected override string LogOutIconInner { get; } = "log_out_icon";
        protected override string MyCardsIconInner { get; } = "my_cards_icon";
        protected override string NutritionalInfoIconInner { get; } = "nutritional_info_icon";
        protected override string PastOrdersIconInner { get; } = "past_orders_icon";
        protected override string OrderPageUnselectedFilterIconInner { get; } = "order_page_unselected_filter_icon";
        protected override string OrderPageSelectedFilterIconInner { get; } = "order_page_selected_filter_icon";
        protected override string LightCrossIconInner { get; } = "light_cross";
        protected override string CardIconInner { get; } = "card_icon";
        protected override string CogIconInner { get; } = "cog_icon";
        protected override string OffersCollarIconInner { get; } = "offers_collar_icon";
        protected override string TimerIconInner { get; } = "timer_icon";
        protected override string LogInSignInIconInner { get; } = "log_in_sing_in_icon";
        protected override string LightColouredCrossIconInner { get; } = "light_coloured_cross";
        protected override string OrderPageDetailsEmptyViewImageInner { get; } = "order_page_details_empty_view_image";
        protected override string WarningTriangleIconInner { get; } = "warning_triangle";
        protected override string ErrorCrossInner { get; } = "error_cross";
        protected override string NoLocationInner { get; } = "no_location";
        protected override string RewardsStatusImageInner { get; } = "rewards_status_image";
        protected override string ContactUsIconInner { get; } = "contact_us_icon";
        protected override string ArrowUpIconInner { get; } = "arrow_up_icon";
        protected override string ArrowDownIconInner { get; } = "arrow_down_icon";

        protected override string ToasterSuccessIconInner { get; } = "toaster_success_icon";
        protected override string ToasterWarningIconInner { get; } = "toaster_warning_icon";
        /// <summary>
        /// This value uses the plural errors, while the success and warning toaster names beside it
        /// use singular words.
        /// </summary>
        protected override string ToasterErrorIconInner { get; } = "toaster_errors_icon";
        protected override string QrCodeIconInner { get; } = "qr_code_icon";
        protected override string BringToTableIconInner { get; } = "bring_to_table_icon";
        protected override string DiscountDollarsDollarsIconInner { get; } = "discount_dollars_dollars_icon";
        protected override string DiscountDollarsPointsIconInner { get; } = "discount_dollars_points_icon";
        protected override string CartHeaderButtonAddIconInner { get; } = "cart_header_button_add_icon";
        protected override string CartHeaderButtonRemoveIconInner { get; } = "cart_header_button_remove_icon";
        protected override string ExtendedPreparationTimeIconInner { get; } = "extended_preparation_time_icon";
        protected override string ForceUpdateIconInner { get; } = "force_update_icon";
        protected override string NearbyLocationIconInner { get; } = "nearby_location_icon";

        protected override string NearbyLocationDisabledIconInner { get; } = "nearby_location_disabled_icon";
        protected override string OrderConfigOrderTypeIconInner { get; } = "order_config_order_type_icon";
        /// <summary>
        /// The word order in this value puts selected before order_type, so it is not the
        /// unselected name on the line above with a suffix added.
        /// </summary>
        protected override string OrderConfigOrderTypeSelectedIconInner { get; } = "order_config_selected_order_type_icon";
        protected override string AddToAppleWalletButtonIconInner { get; } = "add_to_apple_wallet_button_icon";
        protected override string AddToGoogleWalletButtonIconInner { get; } = "add_to_google_wallet_button_icon";
        protected override string PinIconInner { get; } = "pin_icon";
        protected override string ClearCountrySearchIconInner { get; } = "clear_country_search_icon"; 
        protected override string GoBackArrowIconInner { get; } = "go_back_arrow_icon"; 
        protected override string OnlineOrderingMenuEmptyIconInner { get; } = "online_ordering_menu_empty_icon"; 
        /// <summary>
        /// Like InvertedCircleIconButtonAddInner, this property and the six wallet properties after
        /// it have no initializer, so each of them returns null.
        /// </summary>
        protected override string WalletMoreInfoIconInner { get; }
        protected override string WalletCashOutIconInner { get; }
        protected override string WalletDepositIconInner { get; }
        protected override string WalletOpenCardIconInner { get; }
        protected override string WalletAccountIconInner { get; }
        protected override string WalletLiveInPlayIconInner { get; }
        protected override string WalletEyeIconInner { get; }
    }
}
