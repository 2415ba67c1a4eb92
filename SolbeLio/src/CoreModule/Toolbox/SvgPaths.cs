/*
 * Supplies the SVG icon paths the app uses through static properties, while a swappable subclass
 * decides the actual paths. Most entries are protected abstract Inner properties that every
 * concrete subclass must implement. The public static property of the same name reads Current and
 * returns its Inner value. The two delivery order-type icons differ: their Inner properties are
 * virtual and by default fall back to the general order-type icons, so a subclass overrides them
 * only when delivery needs its own artwork. Current must be assigned before any icon is read.
 */
namespace SolbeLio.CoreModule.Toolbox;

/// <summary>
/// Being abstract, this class cannot be used directly. A concrete subclass will not compile until
/// it implements every abstract Inner member, so adding an abstract icon here means updating each
/// subclass.
/// </summary>
public abstract class SvgPaths
{
    #region Abstract Properties

    /// <summary>
    /// Inner members are protected, so only this class and its subclasses see them; outside code
    /// goes through the static properties declared further down.
    /// </summary>
    protected abstract string SuccessTickInner { get; }

    protected abstract string AlertIndicatorInner { get; }

    protected abstract string PadlockInner { get; }

    protected abstract string ShowPasswordIconInner { get; }

    protected abstract string HidePasswordIconInner { get; }

    protected abstract string ValidationRuleValidImageInner { get; }

    protected abstract string ValidationRuleInvalidImageInner { get; }

    protected abstract string CheckBoxTickInner { get; }

    protected abstract string MenuFlowTickInner { get; }

    protected abstract string TagSuccessTickInner { get; }

    protected abstract string CircleIconButtonBinInner { get; }

    protected abstract string CircleIconButtonAddInner { get; }

    protected abstract string InvertedCircleIconButtonAddInner { get; }

    protected abstract string CircleIconButtonFavInner { get; }

    protected abstract string ExclamationPointAlertIndicatorInner { get; }

    protected abstract string LocationIndicatorInner { get; }

    protected abstract string ElementPrimaryColoredRightArrowInner { get; }

    protected abstract string ExternalLinkIconInner { get; }

    protected abstract string FavoriteHeartSelectedInner { get; }

    protected abstract string FavoriteHeartUnselectedInner { get; }

    protected abstract string MagnifierInner { get; }

    protected abstract string ExpanderDownArrowInner { get; }

    protected abstract string SearchNoHistoryInner { get; }

    /// <summary>
    /// Empty and filled rating icons are separate entries; nothing here chooses between them.
    /// </summary>
    protected abstract string EmptyOrderFeedbackRateIconInner { get; }

    protected abstract string FilledOrderFeedbackRateIconInner { get; }

    protected abstract string CallIconInner { get; }

    protected abstract string ContactIconInner { get; }

    protected abstract string DirectionsIconInner { get; }

    protected abstract string MyDetailsIconInner { get; }

    protected abstract string MyAddressesIconInner { get; }

    protected abstract string MyPermissionsIconInner { get; }

    protected abstract string DeleteAccountIconInner { get; }

    protected abstract string EditPasswordIconInner { get; }

    protected abstract string HelpSupportIconInner { get; }

    protected abstract string LegalIconInner { get; }

    protected abstract string LogOutIconInner { get; }

    protected abstract string MyCardsIconInner { get; }

    protected abstract string NutritionalInfoIconInner { get; }

    protected abstract string PastOrdersIconInner { get; }

    protected abstract string OrderPageUnselectedFilterIconInner { get; }

    protected abstract string OrderPageSelectedFilterIconInner { get; }

    protected abstract string EmptyCartIconInner { get; }

    protected abstract string CircleIconButtonRemoveInner { get; }

    protected abstract string LightCrossIconInner { get; }

    protected abstract string CardIconInner { get; }

    protected abstract string CogIconInner { get; }

    protected abstract string OffersCollarIconInner { get; }

    protected abstract string TimerIconInner { get; }

    protected abstract string LogInSignInIconInner { get; }

    protected abstract string LightColouredCrossIconInner { get; }

    protected abstract string OrderPageDetailsEmptyViewImageInner { get; }

    protected abstract string WarningTriangleIconInner { get; }

    protected abstract string WalletMoreInfoIconInner { get; }

    protected abstract string WalletCashOutIconInner { get; }

    protected abstract string WalletDepositIconInner { get; }

    protected abstract string WalletOpenCardIconInner { get; }

    protected abstract string WalletAccountIconInner { get; }

    protected abstract string WalletLiveInPlayIconInner { get; }

    protected abstract string WalletEyeIconInner { get; }

    protected abstract string ErrorCrossInner { get; }

    protected abstract string NoLocationInner { get; }

    protected abstract string RewardsStatusImageInner { get; }

    protected abstract string ContactUsIconInner { get; }

    protected abstract string ArrowUpIconInner { get; }

    protected abstract string ArrowDownIconInner { get; }

    protected abstract string ToasterSuccessIconInner { get; }

    protected abstract string ToasterWarningIconInner { get; }

    protected abstract string ToasterErrorIconInner { get; }

    protected abstract string QrCodeIconInner { get; }

    protected abstract string BringToTableIconInner { get; }

    /// <summary>
    /// The dollars and points discount icons are separate abstract entries, so each needs its own
    /// value even when a subclass uses one path for both.
    /// </summary>
    protected abstract string DiscountDollarsDollarsIconInner { get; }
    protected abstract string DiscountDollarsPointsIconInner { get; }

    protected abstract string CartHeaderButtonAddIconInner { get; }

    protected abstract string CartHeaderButtonRemoveIconInner { get; }

    protected abstract string ExtendedPreparationTimeIconInner { get; }

    protected abstract string ForceUpdateIconInner { get; }

    /// <summary>
    /// The enabled and disabled nearby-location icons are supplied separately; no state here
    /// switches between them.
    /// </summary>
    protected abstract string NearbyLocationIconInner { get; }
    protected abstract string NearbyLocationDisabledIconInner { get; }

    /// <summary>
    /// These two are the order-type icons a subclass must implement, and the delivery variants
    /// further down fall back to them by default.
    /// </summary>
    protected abstract string OrderConfigOrderTypeIconInner { get; }

    protected abstract string OrderConfigOrderTypeSelectedIconInner { get; }

    protected abstract string AddToAppleWalletButtonIconInner { get; }

    protected abstract string AddToGoogleWalletButtonIconInner { get; }

    protected abstract string PinIconInner { get; }

    protected abstract string ClearCountrySearchIconInner { get; }

    protected abstract string GoBackArrowIconInner { get; }

    /// <summary>
    /// The last abstract entry, so a concrete subclass must implement everything from
    /// SuccessTickInner down to here.
    /// </summary>
    protected abstract string OnlineOrderingMenuEmptyIconInner { get; }

    #endregion


    #region Derived Properties

    /// <summary>
    /// Set this to a concrete subclass before any icon is read. The getter has no fallback, so an
    /// unset Current makes every static property below throw a NullReferenceException. Assigning a
    /// new instance affects all later reads, because no result is stored.
    /// </summary>
    public static SvgPaths Current { get; set; }

    /// <summary>
    /// Each static property has an expression body that is evaluated on every access, so it returns
    /// the path from whatever Current holds at that moment.
    /// </summary>
    public static string SuccessTick => Current.SuccessTickInner;

    public static string AlertIndicator => Current.AlertIndicatorInner;

    public static string Padlock => Current.PadlockInner;

    public static string ShowPasswordIcon => Current.ShowPasswordIconInner;

    public static string HidePasswordIcon => Current.HidePasswordIconInner;

    public static string ValidationRuleValidImage => Current.ValidationRuleValidImageInner;

    public static string ValidationRuleInvalidImage => Current.ValidationRuleInvalidImageInner;

    public static string CheckBoxTick => Current.CheckBoxTickInner;

    public static string MenuFlowTick => Current.MenuFlowTickInner;

    public static string TagSuccessTick => Current.TagSuccessTickInner;

    public static string CircleIconButtonBin => Current.CircleIconButtonBinInner;

    public static string CircleIconButtonAdd => Current.CircleIconButtonAddInner;

    public static string InvertedCircleIconButtonAdd => Current.InvertedCircleIconButtonAddInner;

    public static string CircleIconButtonFav => Current.CircleIconButtonFavInner;

    public static string ExclamationPointAlertIndicator => Current.ExclamationPointAlertIndicatorInner;

    public static string LocationIndicator => Current.LocationIndicatorInner;

    public static string ElementPrimaryColoredRightArrow => Current.ElementPrimaryColoredRightArrowInner;

    public static string ExternalLinkIcon => Current.ExternalLinkIconInner;

    public static string FavoriteHeartSelected => Current.FavoriteHeartSelectedInner;

    public static string FavoriteHeartUnselected => Current.FavoriteHeartUnselectedInner;

    public static string Magnifier => Current.MagnifierInner;

    public static string ExpanderDownArrow => Current.ExpanderDownArrowInner;

    public static string SearchNoHistory => Current.SearchNoHistoryInner;

    public static string EmptyOrderFeedbackRateIcon => Current.EmptyOrderFeedbackRateIconInner;

    public static string FilledOrderFeedbackRateIcon => Current.FilledOrderFeedbackRateIconInner;

    public static string CallIcon => Current.CallIconInner;

    public static string ContactIcon => Current.ContactIconInner;

    public static string DirectionsIcon => Current.DirectionsIconInner;

    public static string MyDetailsIcon => Current.MyDetailsIconInner;

    public static string MyAddressesIcon => Current.MyAddressesIconInner;

    public static string MyPermissionsIcon => Current.MyPermissionsIconInner;

    public static string DeleteAccountIcon => Current.DeleteAccountIconInner;

    public static string EditPasswordIcon => Current.EditPasswordIconInner;

    public static string HelpSupportIcon => Current.HelpSupportIconInner;

    public static string LegalIcon => Current.LegalIconInner;

    public static string LogOutIcon => Current.LogOutIconInner;

    public static string MyCardsIcon => Current.MyCardsIconInner;

    public static string NutritionalInfoIcon => Current.NutritionalInfoIconInner;

    public static string PastOrdersIcon => Current.PastOrdersIconInner;

    public static string OrderPageUnselectedFilterIcon => Current.OrderPageUnselectedFilterIconInner;

    public static string OrderPageSelectedFilterIcon => Current.OrderPageSelectedFilterIconInner;

    public static string EmptyCartIcon => Current.EmptyCartIconInner;

    public static string CircleIconButtonRemove => Current.CircleIconButtonRemoveInner;

    public static string LightCrossIcon => Current.LightCrossIconInner;

    public static string CardIcon => Current.CardIconInner;

    public static string CogIcon => Current.CogIconInner;

    public static string OffersCollarIcon => Current.OffersCollarIconInner;

    public static string TimerIcon => Current.TimerIconInner;

    public static string LogInSignInIcon => Current.LogInSignInIconInner;

    public static string LightColouredCrossIcon => Current.LightColouredCrossIconInner;

    public static string OrderPageDetailsEmptyViewImage => Current.OrderPageDetailsEmptyViewImageInner;

    public static string WarningTriangleIcon => Current.WarningTriangleIconInner;

    public static string WalletMoreInfoIcon => Current.WalletMoreInfoIconInner;

    public static string WalletCashOutIcon => Current.WalletCashOutIconInner;

    public static string WalletDepositIcon => Current.WalletDepositIconInner;

    public static string WalletOpenCardIcon => Current.WalletOpenCardIconInner;

    public static string WalletAccountIcon => Current.WalletAccountIconInner;

    /// <summary>
    /// This is separate from PngPaths.WalletLiveInPlay. The two are read from different Current
    /// instances, so each is set independently.
    /// </summary>
    public static string WalletLiveInPlayIcon => Current.WalletLiveInPlayIconInner;

    public static string WalletEyeIcon => Current.WalletEyeIconInner;

    public static string ErrorCross => Current.ErrorCrossInner;

    public static string NoLocation => Current.NoLocationInner;

    public static string RewardsStatusImage => Current.RewardsStatusImageInner;

    public static string ContactUsIcon => Current.ContactUsIconInner;

    public static string ArrowUpIcon => Current.ArrowUpIconInner;

    public static string ArrowDownIcon => Current.ArrowDownIconInner;

    public static string ToasterSuccessIcon => Current.ToasterSuccessIconInner;

    public static string ToasterWarningIcon => Current.ToasterWarningIconInner;

    public static string ToasterErrorIcon => Current.ToasterErrorIconInner;

    public static string QrCodeIcon => Current.QrCodeIconInner;

    public static string BringToTableIcon => Current.BringToTableIconInner;

    /// <summary>
    /// Each discount variant forwards to its own Inner member, so the two can differ or coincide
    /// depending on the subclass.
    /// </summary>
    public static string DiscountDollarsDollarsIcon => Current.DiscountDollarsDollarsIconInner;

    public static string DiscountDollarsPointsIcon => Current.DiscountDollarsPointsIconInner;

    public static string CartHeaderButtonAddIcon => Current.CartHeaderButtonAddIconInner;

    public static string CartHeaderButtonRemoveIcon => Current.CartHeaderButtonRemoveIconInner;

    public static string ExtendedPreparationTimeIcon => Current.ExtendedPreparationTimeIconInner;

    public static string ForceUpdateIcon => Current.ForceUpdateIconInner;

    public static string NearbyLocationIcon => Current.NearbyLocationIconInner;

    public static string NearbyLocationDisabledIcon => Current.NearbyLocationDisabledIconInner;

    public static string OrderConfigOrderTypeIcon => Current.OrderConfigOrderTypeIconInner;

    /// <summary>
    /// The selected variant is a required entry of its own; nothing here derives it from the
    /// unselected icon.
    /// </summary>
    public static string OrderConfigOrderTypeSelectedIcon => Current.OrderConfigOrderTypeSelectedIconInner;

    /// <summary>
    /// Unlike most entries, this resolves to a virtual member with a default, so a subclass that
    /// defines nothing for delivery still returns a path.
    /// </summary>
    public static string OrderConfigDeliveryOrderTypeIcon => Current.OrderConfigDeliveryOrderTypeIconInner;

    /// <summary>
    /// The default goes through the static getter, so it resolves against Current rather than this
    /// instance. For example, if Current returns a.svg from OrderConfigOrderTypeIconInner and does
    /// not override this member, OrderConfigDeliveryOrderTypeIcon also yields a.svg. Overriding
    /// this member breaks that link for delivery only.
    /// </summary>
    protected virtual string OrderConfigDeliveryOrderTypeIconInner => OrderConfigOrderTypeIcon;

    /// <summary>
    /// Follows the same virtual-with-default pattern as the unselected delivery icon above.
    /// </summary>
    public static string OrderConfigDeliveryOrderTypeSelectedIcon => Current.OrderConfigDeliveryOrderTypeSelectedIconInner;

    /// <summary>
    /// Falls back to the selected general order-type icon through Current. A subclass may override
    /// only this member, only the unselected one, or both, and each is resolved on its own.
    /// </summary>
    protected virtual string OrderConfigDeliveryOrderTypeSelectedIconInner => OrderConfigOrderTypeSelectedIcon;

    /// <summary>
    /// The Apple and Google wallet button icons are both abstract, so every subclass must supply
    /// both.
    /// </summary>
    public static string AddToAppleWalletButtonIcon => Current.AddToAppleWalletButtonIconInner;

    public static string AddToGoogleWalletButtonIcon => Current.AddToGoogleWalletButtonIconInner;

    public static string PinIcon => Current.PinIconInner;

    public static string ClearCountrySearchIcon => Current.ClearCountrySearchIconInner;

    public static string GoBackArrowIcon => Current.GoBackArrowIconInner;

    /// <summary>
    /// The last forwarder. A new icon needs an abstract Inner member above plus a static property
    /// like this, or a virtual Inner with a default, as the delivery icons use.
    /// </summary>
    public static string OnlineOrderingMenuEmptyIcon => Current.OnlineOrderingMenuEmptyIconInner;

    #endregion
}
