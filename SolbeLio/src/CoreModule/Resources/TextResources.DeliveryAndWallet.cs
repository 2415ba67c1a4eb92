/*
 * Exposes the app's display strings for checkout discounts, upsells, order status and failed
 * orders, preparation and pick-up times, delivery addresses, wallet top-ups, forced updates, guest
 * data, vouchers, arrival info and payment tiles as static read-only properties. Each property is
 * expression-bodied and forwards to the member on Current whose name is its own plus the suffix
 * Inner, so no text is stored here. The body runs again on every read, so a caller gets whatever
 * Current holds at that moment, and Current has to be set before the first read.
 */
namespace SolbeLio.CoreModule.Resources
{
    public abstract partial class TextResources
    {
        /// <summary>
        /// The public name and its Inner counterpart are matched by name alone, so renaming or
        /// removing an Inner member breaks compilation here. If Current evaluates to null, this and
        /// every other getter in this class throws NullReferenceException at the moment of the
        /// read.
        /// </summary>
        public static string CheckoutDiscountDollarsCheckboxText => Current.CheckoutDiscountDollarsCheckboxTextInner;
        public static string CheckoutDiscountDollarsDescriptionText => Current.CheckoutDiscountDollarsDescriptionTextInner;
        public static string CheckoutDiscountDollarsErrorText => Current.CheckoutDiscountDollarsErrorTextInner;
        /// <summary>
        /// The Cart entries are separate lookups from the Checkout entries above, so the same
        /// wording shown in both places has to be supplied twice by Current.
        /// </summary>
        public static string CartDiscountDollarsBalanceTitleText => Current.CartDiscountDollarsBalanceTitleTextInner;
        public static string CartDiscountDollarsPointsText => Current.CartDiscountDollarsPointsTextInner;
        public static string CartDiscountDollarsDollarsText => Current.CartDiscountDollarsDollarsTextInner;
        /// <summary>
        /// This name starts with Car where its neighbours start with Cart, and its Inner member
        /// carries the same prefix. Callers must use the exact spelling, and a rename has to change
        /// both sides and every caller together.
        /// </summary>
        public static string CarDiscountDollarsFutureBalanceTitleText => Current.CarDiscountDollarsFutureBalanceTitleTextInner;
        public static string CartDiscountDollarsProgressText => Current.CartDiscountDollarsProgressTextInner;
        public static string CartDiscountDollarsRedemptionRateDescriptionText => Current.CartDiscountDollarsRedemptionRateDescriptionTextInner;
        /// <summary>
        /// The Guest title, description and button strings are three independent reads. A screen
        /// that shows them together can, in principle, mix texts from two different Current objects
        /// if Current is replaced between the reads.
        /// </summary>
        public static string CartDiscountDollarsGuestTitleText => Current.CartDiscountDollarsGuestTitleTextInner;
        public static string CartDiscountDollarsGuestDescriptionText => Current.CartDiscountDollarsGuestDescriptionTextInner;
        public static string CartDiscountDollarsGuestButtonText => Current.CartDiscountDollarsGuestButtonTextInner;
        /// <summary>
        /// Names ending in Placeholder return only text; nothing here fills in a product name or
        /// price.
        /// </summary>
        public static string UpsellMenuFlowPopupButtonText => Current.UpsellMenuFlowPopupButtonTextInner;
        public static string UpsellProductNamePlaceholder => Current.UpsellProductNamePlaceholderInner;
        public static string UpsellPricePlaceholder => Current.UpsellPricePlaceholderInner;
        public static string OrderSummaryCartViewUpsellsText => Current.OrderSummaryCartViewUpsellsTextInner;
        /// <summary>
        /// The five order-status strings carry no ordering or numeric value. Any mapping from an
        /// order's state to one of them, and the sequence in which they are shown, has to live in
        /// the caller.
        /// </summary>
        public static string OrderStatusReceivedText => Current.OrderStatusReceivedTextInner;
        public static string OrderStatusSentToKitchenText => Current.OrderStatusSentToKitchenTextInner;
        public static string OrderStatusInProgressText => Current.OrderStatusInProgressTextInner;
        public static string OrderStatusWrappingUpText => Current.OrderStatusWrappingUpTextInner;
        public static string OrderStatusReadyText => Current.OrderStatusReadyTextInner;
        /// <summary>
        /// Start and End come back as two separate strings. This class never joins them, so
        /// whatever goes between them, and the spacing around it, is the caller's job. Changing one
        /// without the other can leave the assembled sentence broken.
        /// </summary>
        public static string CurrentlyPlacedOrderStepProgressComponentQueuePositionTextStart => Current.CurrentlyPlacedOrderStepProgressComponentQueuePositionTextStartInner;
        public static string CurrentlyPlacedOrderStepProgressComponentQueuePositionTextEnd => Current.CurrentlyPlacedOrderStepProgressComponentQueuePositionTextEndInner;
        public static string CurrentlyPlacedOrderStepProgressCardHeaderText => Current.CurrentlyPlacedOrderStepProgressCardHeaderTextInner;
        /// <summary>
        /// The three names ending in Format are returned as plain strings. No formatting arguments
        /// are checked or applied here, so placeholders in the text must match what each caller
        /// passes.
        /// </summary>
        public static string PayByPointsComponentPointsBalance => Current.PayByPointsComponentPointsBalanceInner;
        public static string PayByPointsComponentMemberPointsFormat => Current.PayByPointsComponentMemberPointsFormatInner;
        public static string PayByPointsComponentRedeemPointsFormat => Current.PayByPointsComponentRedeemPointsFormatInner;
        /// <summary>
        /// NoProductsAvailable and SomeProductsUnavailable are two distinct messages. Choosing
        /// between them, for example none versus only part of the list, happens outside this class.
        /// </summary>
        public static string PayByPointsComponentNoProductsAvailable => Current.PayByPointsComponentNoProductsAvailableInner;
        public static string PayByPointsComponentSomeProductsUnavailable => Current.PayByPointsComponentSomeProductsUnavailableInner;
        /// <summary>
        /// Title, description and both button texts for the failed-order tile are independent
        /// reads. Nothing ties them to a single Current snapshot.
        /// </summary>
        public static string OrderFailedTileTitle => Current.OrderFailedTileTitleInner;
        public static string OrderFailedTileDescription => Current.OrderFailedTileDescriptionInner;
        public static string OrderFailedTileDetailsButtonText => Current.OrderFailedTileDetailsButtonTextInner;
        public static string OrderFailedTileDismissButtonText => Current.OrderFailedTileDismissButtonTextInner;
        /// <summary>
        /// The discount, tip, subtotal-plus-tax and total labels hold only captions; any amounts
        /// shown beside them come from elsewhere.
        /// </summary>
        public static string FailedOrderDetailsPopupDiscountText => Current.FailedOrderDetailsPopupDiscountTextInner;
        public static string FailedOrderDetailsPopupTipText => Current.FailedOrderDetailsPopupTipTextInner;
        public static string FailedOrderDetailsPopupSubtotalPlusTaxText => Current.FailedOrderDetailsPopupSubtotalPlusTaxTextInner;
        public static string FailedOrderDetailsPopupOrderTotalText => Current.FailedOrderDetailsPopupOrderTotalTextInner;
        public static string FailedOrderDetailsPopupButtonText => Current.FailedOrderDetailsPopupButtonTextInner;
        /// <summary>
        /// Minutes and hours variants exist side by side for preparation and pick-up time. The
        /// class does not pick one, so the caller decides the unit, for example switching to the
        /// hours text once a duration reaches an hour.
        /// </summary>
        public static string PreparationTimeMinutesText => Current.PreparationTimeMinutesTextInner;
        public static string PickUpTimeMinutesText => Current.PickUpTimeMinutesTextInner;
        public static string PreparationTimeHoursText => Current.PreparationTimeHoursTextInner;
        public static string PickUpTimeHoursText => Current.PickUpTimeHoursTextInner;
        /// <summary>
        /// The toaster also has separate minutes and hours descriptions, which keeps unit selection
        /// with the caller, as with the tile texts above.
        /// </summary>
        public static string PreparationTimeToasterTitleText => Current.PreparationTimeToasterTitleTextInner;
        public static string PreparationTimeToasterDescriptionMinutesText => Current.PreparationTimeToasterDescriptionMinutesTextInner;
        public static string PreparationTimeToasterDescriptionHoursText => Current.PreparationTimeToasterDescriptionHoursTextInner;
        /// <summary>
        /// The AddNewAddressComponent strings pair placeholders with error texts for building name
        /// and address label. Validation that triggers an error text is not done here; these
        /// getters only return wording.
        /// </summary>
        public static string AddNewAddressComponentMyAddressesText => Current.AddNewAddressComponentMyAddressesTextInner;
        public static string AddNewAddressComponentAddressPlaceholderText => Current.AddNewAddressComponentAddressPlaceholderTextInner;
        public static string AddNewAddressComponentUnitPlaceholderText => Current.AddNewAddressComponentUnitPlaceholderTextInner;
        public static string AddNewAddressComponentBuildingNamePlaceholderText => Current.AddNewAddressComponentBuildingNamePlaceholderTextInner;
        public static string AddNewAddressComponentBuildingNameErrorText => Current.AddNewAddressComponentBuildingNameErrorTextInner;
        public static string AddNewAddressComponentAddressLabelPlaceholderText => Current.AddNewAddressComponentAddressLabelPlaceholderTextInner;
        public static string AddNewAddressComponentAddressLabelErrorText => Current.AddNewAddressComponentAddressLabelErrorTextInner;
        public static string AddNewAddressComponentDeliveryInstructionsPlaceholderText => Current.AddNewAddressComponentDeliveryInstructionsPlaceholderTextInner;
        /// <summary>
        /// The country selector's placeholder and not-found text are returned as is. Search
        /// matching and the empty-result case are handled outside this class.
        /// </summary>
        public static string SearchPlaceholderCountrySelectorPopupText => Current.SearchPlaceholderCountrySelectorPopupTextInner;
        public static string SearchCountryNotFoundSelectorPopupText => Current.SearchCountryNotFoundSelectorPopupTextInner;
        /// <summary>
        /// The Save, Update and Add texts are separate so a popup can label the same action
        /// differently for new and existing addresses. AddFailed and EditFailed stay distinct for
        /// the same reason.
        /// </summary>
        public static string MyAddressesPopupSaveAddressText => Current.MyAddressesPopupSaveAddressTextInner;
        public static string MyAddressesPopupUpdateAddressText => Current.MyAddressesPopupUpdateAddressTextInner;
        public static string MyAddressesPopupAddAddressText => Current.MyAddressesPopupAddAddressTextInner;
        public static string MyAddressesPopupAddFailedText => Current.MyAddressesPopupAddFailedTextInner;
        public static string MyAddressesPopupEditFailedText => Current.MyAddressesPopupEditFailedTextInner;
        public static string AddressSuggestionTileEditText => Current.AddressSuggestionTileEditTextInner;
        /// <summary>
        /// These DeliveryAddressSelector entries are distinct from the DeliveryAddressSelectorPopup
        /// entries further down. A name such as ConfirmAddress exists in both forms and reads a
        /// different Inner member, so the two can hold different text.
        /// </summary>
        public static string DeliveryAddressSelectorAddressText => Current.DeliveryAddressSelectorAddressTextInner;
        public static string DeliveryAddressSelectorConfirmAddressText => Current.DeliveryAddressSelectorConfirmAddressTextInner;
        public static string DeliveryAddressSelectorSaveAddressText => Current.DeliveryAddressSelectorSaveAddressTextInner;
        public static string DeliveryAddressSelectorRecentAddressesText => Current.DeliveryAddressSelectorRecentAddressesTextInner;
        public static string DeliveryAddressSelectorAddLabelText => Current.DeliveryAddressSelectorAddLabelTextInner;
        public static string DeliveryAddressSelectorPopupAddAddressFailedText => Current.DeliveryAddressSelectorPopupAddAddressFailedTextInner;
        /// <summary>
        /// UseLocation and EnableLocation are separate strings. Which one appears, for example
        /// depending on whether location access is granted, is decided by the caller.
        /// </summary>
        public static string NearbyDeliveryAddressComponentNearbyText => Current.NearbyDeliveryAddressComponentNearbyTextInner;
        public static string NearbyDeliveryAddressComponentUseLocationText => Current.NearbyDeliveryAddressComponentUseLocationTextInner;
        public static string NearbyDeliveryAddressComponentEnableLocationText => Current.NearbyDeliveryAddressComponentEnableLocationTextInner;
        public static string MemberCardPreviewComponentMemberNumberText => Current.MemberCardPreviewComponentMemberNumberTextInner;
        public static string MemberCardPreviewComponentButtonText => Current.MemberCardPreviewComponentButtonTextInner;
        /// <summary>
        /// The four JalriLorComponent strings forward like every other member. BalanceFormattedText
        /// is returned unformatted, with any balance value inserted by the caller.
        /// </summary>
        public static string JalriLorComponentBalanceText => Current.JalriLorComponentBalanceTextInner;
        public static string JalriLorComponentTopUpText => Current.JalriLorComponentTopUpTextInner;
        public static string JalriLorComponentAddGiftCardText => Current.JalriLorComponentAddGiftCardTextInner;
        public static string JalriLorComponentBalanceFormattedText => Current.JalriLorComponentBalanceFormattedTextInner;
        /// <summary>
        /// The gift-card top-up popup keeps its card-number and security-code placeholders, its
        /// validation error, its balance label and format, and its button texts as separate reads.
        /// The balance format string is returned raw, like the other format entries.
        /// </summary>
        public static string TopUpWithGiftCardPopupHeaderText => Current.TopUpWithGiftCardPopupHeaderTextInner;
        public static string TopUpWithGiftCardPopupCardNumberPlaceholder => Current.TopUpWithGiftCardPopupCardNumberPlaceholderInner;
        public static string TopUpWithGiftCardPopupSecurityCodePlaceholder => Current.TopUpWithGiftCardPopupSecurityCodePlaceholderInner;
        public static string TopUpWithGiftCardPopupValidationFailedErrorText => Current.TopUpWithGiftCardPopupValidationFailedErrorTextInner;
        public static string TopUpWithGiftCardPopupGiftCardBalanceText => Current.TopUpWithGiftCardPopupGiftCardBalanceTextInner;
        public static string TopUpWithGiftCardPopupGiftCardBalanceStringFormat => Current.TopUpWithGiftCardPopupGiftCardBalanceStringFormatInner;
        /// <summary>
        /// EnterDetails and ValidateCard are two button captions. Switching between them as the
        /// popup advances belongs to the caller.
        /// </summary>
        public static string TopUpWithGiftCardPopupEnterDetailsButtonText => Current.TopUpWithGiftCardPopupEnterDetailsButtonTextInner;
        public static string TopUpWithGiftCardPopupValidateCardButtonText => Current.TopUpWithGiftCardPopupValidateCardButtonTextInner;
        public static string TopUpWithGiftCardPopupTopUpSuccessText => Current.TopUpWithGiftCardPopupTopUpSuccessTextInner;
        /// <summary>
        /// The credit-card top-up popup texts cover amount selection, custom amount entry, payment
        /// method choice and success. TopUpAmountFormattedText is a raw string with no amount
        /// inserted here.
        /// </summary>
        public static string TopUpWithCreditCardPopupSelectAmountText => Current.TopUpWithCreditCardPopupSelectAmountTextInner;
        public static string TopUpWithCreditCardPopupChoosePaymentMethodText => Current.TopUpWithCreditCardPopupChoosePaymentMethodTextInner;
        public static string TopUpWithCreditCardPopupEnterCustomAmountText => Current.TopUpWithCreditCardPopupEnterCustomAmountTextInner;
        public static string TopUpWithCreditCardPopupAddNewCardText => Current.TopUpWithCreditCardPopupAddNewCardTextInner;
        public static string TopUpWithCreditCardPopupCustomAmountDescriptionText => Current.TopUpWithCreditCardPopupCustomAmountDescriptionTextInner;
        public static string TopUpWithCreditCardPopupTopUpText => Current.TopUpWithCreditCardPopupTopUpTextInner;
        public static string TopUpWithCreditCardPopupNextText => Current.TopUpWithCreditCardPopupNextTextInner;
        public static string TopUpWithCreditCardPopupAddPaymentMethodText => Current.TopUpWithCreditCardPopupAddPaymentMethodTextInner;
        public static string TopUpWithCreditCardPopupCustomAmountText => Current.TopUpWithCreditCardPopupCustomAmountTextInner;
        public static string TopUpWithCreditCardPopupTopUpAmountFormattedText => Current.TopUpWithCreditCardPopupTopUpAmountFormattedTextInner;
        public static string TopUpWithCreditCardPopupSuccessText => Current.TopUpWithCreditCardPopupSuccessTextInner;
        public static string TopUpWithCreditCardPopupEnterAmountPlaceholderText => Current.TopUpWithCreditCardPopupEnterAmountPlaceholderTextInner;
        /// <summary>
        /// JalriLorBalanceFormatText is a separate member from
        /// JalriLorComponentBalanceFormattedText above. Each reads its own Inner value, so the two
        /// balance formats can differ.
        /// </summary>
        public static string JalriLorBalanceTileTitleText => Current.JalriLorBalanceTileTitleTextInner;
        public static string JalriLorBalanceFormatText => Current.JalriLorBalanceFormatTextInner;
        public static string JalriLorBalanceTileDescriptionText => Current.JalriLorBalanceTileDescriptionTextInner;
        public static string JalriLorBalanceTileTopUpAccountButtonText => Current.JalriLorBalanceTileTopUpAccountButtonTextInner;
        /// <summary>
        /// The three force-update strings are only wording. Deciding when an update is forced
        /// happens outside this class.
        /// </summary>
        public static string ForceUpdateTitleText => Current.ForceUpdateTitleTextInner;
        public static string ForceUpdateDescriptionText => Current.ForceUpdateDescriptionTextInner;
        public static string ForceUpdateButtonText => Current.ForceUpdateButtonTextInner;
        /// <summary>
        /// InvalidEmailErrorText returns only a message; no email check is made in this class.
        /// </summary>
        public static string GuestDataComponentFirstNameInputText => Current.GuestDataComponentFirstNameInputTextInner;
        public static string GuestDataComponentMobileNumberInputText => Current.GuestDataComponentMobileNumberInputTextInner;
        public static string GuestDataComponentInvalidEmailErrorText => Current.GuestDataComponentInvalidEmailErrorTextInner;
        public static string GuestDataComponentEmailInputText => Current.GuestDataComponentEmailInputTextInner;
        /// <summary>
        /// LeaveAtDoor and MeetAtDoor are alternatives, with the choice made by the caller.
        /// DeliveryInstructionsFormatText is returned raw, so the instructions text has to be
        /// inserted by whoever uses it.
        /// </summary>
        public static string CurrentlyPlacedOrderSummaryOrderConfigTileTrackDeliveryButtonText => Current.CurrentlyPlacedOrderSummaryOrderConfigTileTrackDeliveryButtonTextInner;
        public static string CurrentlyPlacedOrderSummaryOrderConfigTileLeaveAtDoorText => Current.CurrentlyPlacedOrderSummaryOrderConfigTileLeaveAtDoorTextInner;
        public static string CurrentlyPlacedOrderSummaryOrderConfigTileMeetAtDoorText => Current.CurrentlyPlacedOrderSummaryOrderConfigTileMeetAtDoorTextInner;
        public static string CurrentlyPlacedOrderSummaryOrderConfigTileDeliveryInstructionsFormatText => Current.CurrentlyPlacedOrderSummaryOrderConfigTileDeliveryInstructionsFormatTextInner;
        /// <summary>
        /// The voucher entry point and popup texts, including the success message, are independent
        /// reads from Current.
        /// </summary>
        public static string ActivateVoucherComponentText => Current.ActivateVoucherComponentTextInner;
        public static string ActivateVoucherPopupTitleText => Current.ActivateVoucherPopupTitleTextInner;
        public static string ActivateVoucherPopupPlaceholderText => Current.ActivateVoucherPopupPlaceholderTextInner;
        public static string ActivateVoucherPopupButtonText => Current.ActivateVoucherPopupButtonTextInner;
        public static string ActivateVoucherPopupSuccessMessageText => Current.ActivateVoucherPopupSuccessMessageTextInner;
        /// <summary>
        /// The Within and OutOfDeliveryRadius title and button pairs only supply wording. Whether
        /// an address falls inside the radius is decided elsewhere, and each outcome needs both its
        /// title and its button text.
        /// </summary>
        public static string DeliveryAddressSelectorPopupConfirmAddressText => Current.DeliveryAddressSelectorPopupConfirmAddressTextInner;
        public static string DeliveryAddressSelectorPopupCheckNewAddressTitleText => Current.DeliveryAddressSelectorPopupCheckNewAddressTitleTextInner;
        public static string DeliveryAddressSelectorPopupCheckNewAddressButtonText => Current.DeliveryAddressSelectorPopupCheckNewAddressButtonTextInner;
        public static string DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusTitleText => Current.DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusTitleTextInner;
        public static string DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusButtonText => Current.DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusButtonTextInner;
        public static string DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusTitleText => Current.DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusTitleTextInner;
        public static string DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusButtonText => Current.DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusButtonTextInner;
        /// <summary>
        /// The arrival-info popup has separate Continue and Confirm captions, so the caller picks
        /// the one that matches the current step.
        /// </summary>
        public static string ArrivalInfoPopupAreaContinueButtonText => Current.ArrivalInfoPopupAreaContinueButtonTextInner;
        public static string ArrivalInfoPopupAreaConfirmButtonText => Current.ArrivalInfoPopupAreaConfirmButtonTextInner;
        public static string ArrivalInfoPopupTitleText => Current.ArrivalInfoPopupTitleTextInner;
        public static string ArrivalInfoPopupSuccessText => Current.ArrivalInfoPopupSuccessTextInner;
        public static string ArrivalInfoPopupScanButtonText => Current.ArrivalInfoPopupScanButtonTextInner;
        public static string ArrivalInfoPopupDetailsDescriptionText => Current.ArrivalInfoPopupDetailsDescriptionTextInner;
        /// <summary>
        /// The scanner popup has its own button and a separate settings button text. Showing the
        /// settings option is left to the caller.
        /// </summary>
        public static string ArrivalInfoDetailScannerPopupTitleText => Current.ArrivalInfoDetailScannerPopupTitleTextInner;
        public static string ArrivalInfoDetailScannerPopupDescriptionText => Current.ArrivalInfoDetailScannerPopupDescriptionTextInner;
        public static string ArrivalInfoDetailScannerPopupButtonText => Current.ArrivalInfoDetailScannerPopupButtonTextInner;
        public static string ArrivalInfoDetailScannerPopupSettingsButtonText => Current.ArrivalInfoDetailScannerPopupSettingsButtonTextInner;
        public static string LoyaltyCallOutSectionButtonText => Current.LoyaltyCallOutSectionButtonTextInner;
        public static string ExtendedTimePickerDoneButtonText => Current.ExtendedTimePickerDoneButtonTextInner;
        /// <summary>
        /// PaymentMethodTileExpiryDateFormatText is returned raw with no date applied.
        /// ExpiredCardText is a separate string, and the caller decides which of the two to show.
        /// </summary>
        public static string PaymentMethodTileExpiryDateFormatText => Current.PaymentMethodTileExpiryDateFormatTextInner;
        public static string PaymentMethodTileExpiredCardText => Current.PaymentMethodTileExpiredCardTextInner;
        /// <summary>
        /// RegionSearchEntryPlaceholderText forwards like every member above, so an unset Current
        /// fails here in the same way.
        /// </summary>
        public static string RegionSearchEntryPlaceholderText => Current.RegionSearchEntryPlaceholderTextInner;
    }
}
