/*
 * Exposes a large set of text values, grouped under the section banners, as static read-only
 * string properties on the abstract class. Each one forwards to the same-named instance member
 * with an Inner suffix on the object returned by Current, apart from two pairs whose names differ
 * further. The getters are expression-bodied, so each read looks up Current again and nothing is
 * cached: whatever Current refers to at that moment decides the value. Callers therefore need no
 * instance, and no call order is needed beyond Current being usable before the first read.
 */
namespace SolbeLio.CoreModule.Resources;

public abstract partial class TextResources
{
    /*
    * --------NutritionalInformationTile-------------
    */   
    public static string NutritionalInformationSectionTitleText => Current.NutritionalInformationSectionTitleTextInner;
    
    /// <summary>
    /// As with every getter here, a caller that stored an earlier result keeps the old string. If
    /// Current later refers to a different object, only reads made after that see the new value.
    /// </summary>
    public static string NutritionalInformationButtonText => Current.NutritionalInformationButtonTextInner;

    /// <summary>
    /// The mapping to backing members is a naming convention, not a mechanical rule. This property
    /// omits the Text suffix that its backing member carries, so a pattern-based rename or search
    /// must handle this pair by hand.
    /// </summary>
    public static string NutritionalInformationSuccessfullyUpdated => Current.NutritionalInformationSuccessfullyUpdatedTextInner;

    /*
    * ------------ResetPasswordTile-------------
    */
    public static string ResetPasswordSectionTitleText => Current.ResetPasswordSectionTitleTextInner;
    
    /// <summary>
    /// The value passes straight through with no check or fallback, so a null backing value reaches
    /// the caller as null. If Current itself yields null, this read throws a NullReferenceException
    /// instead of returning anything.
    /// </summary>
    public static string ResetPasswordCurrentPasswordEntryPlaceholderText => Current.ResetPasswordCurrentPasswordEntryPlaceholderTextInner;
    
    /// <summary>
    /// The current-password and new-password placeholders are independent members. Nothing here
    /// derives one from the other, so each must be set on its own.
    /// </summary>
    public static string ResetPasswordNewPasswordEntryPlaceholderText => Current.ResetPasswordNewPasswordEntryPlaceholderTextInner;
    
    /// <summary>
    /// There is no setter. Changing what callers see means changing the backing member's value on
    /// Current, not assigning to this property.
    /// </summary>
    public static string ResetPasswordButtonText => Current.ResetPasswordButtonTextInner;
    
    /// <summary>
    /// The success and failure messages are two unrelated values. Choosing between them depends on
    /// the outcome the caller has, since this class holds no result state.
    /// </summary>
    public static string ResetPasswordSuccessfulToasterText => Current.ResetPasswordSuccessfulToasterTextInner;

    public static string ResetPasswordFailedToasterText => Current.ResetPasswordFailedToasterTextInner;

    /// <summary>
    /// The getter takes no argument, so this message cannot name the field or the rule that failed.
    /// Any more specific wording would need another property and backing member.
    /// </summary>
    public static string ResetPasswordCurrentPasswordValidationErrorText => Current.ResetPasswordCurrentPasswordValidationErrorTextInner;
    
    /*
    * ------------OrderFeedbackControl-------------
    */
    public static string OrderFeedbackTitleText => Current.OrderFeedbackTitleTextInner;
    
    /// <summary>
    /// The five rate texts are five separate properties rather than an indexed list, so a caller
    /// mapping a numeric rating to text must pick the property itself. A sixth level would need a
    /// new property here and a matching Inner member, or the new expression will not compile.
    /// </summary>
    public static string OrderFeedbackFirstRateText => Current.OrderFeedbackFirstRateTextInner;
    
    public static string OrderFeedbackSecondRateText => Current.OrderFeedbackSecondRateTextInner;
    
    public static string OrderFeedbackThirdRateText => Current.OrderFeedbackThirdRateTextInner;
    
    public static string OrderFeedbackFourthRateText => Current.OrderFeedbackFourthRateTextInner;
    
    public static string OrderFeedbackFifthRateText => Current.OrderFeedbackFifthRateTextInner;
    
    public static string OrderFeedbackReasonSectionText => Current.OrderFeedbackReasonSectionTextInner;
    
    public static string OrderFeedbackButtonText => Current.OrderFeedbackButtonTextInner;

    /// <summary>
    /// The getter applies no formatting despite the name. Any placeholders in the backing string
    /// are returned exactly as stored.
    /// </summary>
    public static string OrderFeedbackRequiredAnswerStringFormat => Current.OrderFeedbackRequiredAnswerStringFormatInner;
    
    /*
    * -------------------PROMOTION PAGE--------------------
    */
    public static string PromotionPopupButtonOrderText => Current.PromotionPopupButtonOrderTextInner;
    
    public static string PromotionPopupButtonLearnText => Current.PromotionPopupButtonLearnTextInner;

    /// <summary>
    /// Here the property name is reused verbatim with Inner appended, which is the usual pattern
    /// for this file.
    /// </summary>
    public static string PromotionTileViewDetailsButton => Current.PromotionTileViewDetailsButtonInner;
    
    /*
     * ---------------DELETE ACCOUNT CONFIRM POPUP-------------------
     */
    public static string DeleteAccountPopupAccountDeletedTitleLabelText => Current.DeleteAccountPopupAccountDeletedTitleLabelTextInner;
    
    /// <summary>
    /// The deleted-state title and description are read in two separate lookups, and no lock is
    /// taken here. If Current changes between a caller's two reads, the pair can come from
    /// different objects.
    /// </summary>
    public static string DeleteAccountPopupAccountDeletedDescriptionLabelText => Current.DeleteAccountPopupAccountDeletedDescriptionLabelTextInner;
    
    public static string DeleteAccountPopupTitleLabelText => Current.DeleteAccountPopupTitleLabelTextInner;
    
    public static string DeleteAccountPopupDescriptionLabelText => Current.DeleteAccountPopupDescriptionLabelTextInner;
    
    public static string DeleteAccountPopupDeleteButtonText => Current.DeleteAccountPopupDeleteButtonTextInner;
    
    public static string DeleteAccountPopupCancelButtonText => Current.DeleteAccountPopupCancelButtonTextInner;
    
    /*
     * ----------------DELETE ACCOUNT ERROR TOASTER---------------------
     */
    public static string DeleteAccountErrorToasterText => Current.DeleteAccountErrorToasterTextInner;
    
    /*
     * ------------ORDER CONFIG POPUP--------------
     */
    public static string OrderConfigPopupSelectPickUpTimeHeadingText => Current.OrderConfigPopupSelectPickUpTimeHeadingTextInner;
    
    /// <summary>
    /// The ASAP and order-for-later labels are separate entries. Nothing here links them or decides
    /// which one applies.
    /// </summary>
    public static string OrderConfigPopupSelectPickUpTimeAsapButtonText => Current.OrderConfigPopupSelectPickUpTimeAsapButtonTextInner;
    
    public static string OrderConfigPopupSelectPickUpTimeOrderForLaterButtonText => Current.OrderConfigPopupSelectPickUpTimeOrderForLaterButtonTextInner;
    
    public static string OrderConfigPopupSelectPickUpTimeOrderForLaterDividerText => Current.OrderConfigPopupSelectPickUpTimeOrderForLaterDividerTextInner;
    
    /// <summary>
    /// A date pattern is returned as a plain string with no culture applied and no validation. A
    /// malformed pattern cannot be rejected at this point.
    /// </summary>
    public static string OrderConfigPopupSelectPickUpTimeOrderForLaterDateFormatText => Current.OrderConfigPopupSelectPickUpTimeOrderForLaterDateFormatTextInner;
    
    public static string OrderConfigPopupOrderTypeSelectionNoStoresHeadingText => Current.OrderConfigPopupOrderTypeSelectionNoStoresHeadingTextInner;
    
    public static string OrderConfigPopupOrderTypeSelectionNoStoresDescriptionText => Current.OrderConfigPopupOrderTypeSelectionNoStoresDescriptionTextInner;
    
    /// <summary>
    /// The future-ordering heading and its button text below are read independently. Keeping them
    /// consistent is up to whoever supplies the backing values.
    /// </summary>
    public static string OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableHeadingText => Current.OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableHeadingTextInner;
    
    public static string OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableButtonText => Current.OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableButtonTextInner;
    
    /// <summary>
    /// The backing member's name differs from this property's name by more than the Inner suffix.
    /// Searching for or renaming either one by the other's name will miss this pair, so both must
    /// be kept in step by hand.
    /// </summary>
    public static string OrderConfigPopupOrderTypeSelectionNoStoresSeeStoresText => Current.OrderConfigPopupOrderTypeSelectionNoStoresPleasSeeStoresTextInner;
    
    public static string OrderConfigPopupOrderTypeSelectionHeadingText => Current.OrderConfigPopupOrderTypeSelectionHeadingTextInner;
    
    public static string OrderConfigPopupOrderTypeSelectionButtonText => Current.OrderConfigPopupOrderTypeSelectionButtonTextInner;
    
    public static string OrderConfigPopupSelectLocationButtonText => Current.OrderConfigPopupSelectLocationButtonTextInner;
    
    public static string OrderConfigPopupDeliveryConfigButtonText => Current.OrderConfigPopupDeliveryConfigButtonTextInner;
    
    public static string OrderConfigPopupOrderTimeSelectionButtonText => Current.OrderConfigPopupOrderTimeSelectionButtonTextInner;
    
    public static string OrderConfigPopupStartOrderButtonText => Current.OrderConfigPopupStartOrderButtonTextInner;
    
    public static string OrderConfigPopupChangeStoreButtonText => Current.OrderConfigPopupChangeStoreButtonTextInner;
    
    /// <summary>
    /// The combined date-time pattern and the separate picker date and picker time patterns below
    /// are three independent values. Changing one does not update the others.
    /// </summary>
    public static string OrderConfigPopupDateTimeFormat => Current.OrderConfigPopupDateTimeFormatInner;
    
    public static string OrderConfigPopupPickerDateFormat => Current.OrderConfigPopupPickerDateFormatInner;
    
    public static string OrderConfigPopupPickerTimeFormat => Current.OrderConfigPopupPickerTimeFormatInner;
    
    public static string OrderConfigPopupLocationDisabledDescriptionText => Current.OrderConfigPopupLocationDisabledDescriptionTextInner;
    
    public static string OrderConfigPopupLocationDisabledSelectStoreText => Current.OrderConfigPopupLocationDisabledSelectStoreTextInner;
    
    /// <summary>
    /// As with all members here, renaming the backing member without updating this expression makes
    /// the class fail to compile.
    /// </summary>
    public static string OrderConfigPopupEnableServicesText => Current.OrderConfigPopupEnableServicesTextInner;
    
    /*
     * -----------MY CARDS PAGE TILES-----------------
     */
    public static string AddCardButtonText => Current.AddCardButtonTextInner;
    
    /// <summary>
    /// The add-new-card header and the my-cards header below are distinct values, even where they
    /// might read alike.
    /// </summary>
    public static string AddNewCardHeaderLabelText => Current.AddNewCardHeaderLabelTextInner;
    
    public static string MyCardsHeaderLabelText => Current.MyCardsHeaderLabelTextInner;
    
    public static string MyCardsNewCardAddedSuccessfullyText => Current.MyCardsNewCardAddedSuccessfullyTextInner;
    
    public static string MyCardsCardDeletedSuccessfullyText => Current.MyCardsCardDeletedSuccessfullyTextInner;
    
    /*
     * --------ADD CREDIT CARD COMPONENT-----------------
     */
    public static string AddCreditCardComponentCardNumberPlaceholderText => Current.AddCreditCardComponentCardNumberPlaceholderTextInner;

    /// <summary>
    /// The repeated Text in the name appears on both sides of the expression, so it must be kept
    /// exactly as it stands. Renaming the backing member alone breaks compilation.
    /// </summary>
    public static string AddCreditCardComponentInvalidCardNumberErrorTextText => Current.AddCreditCardComponentInvalidCardNumberErrorTextTextInner;
    
    public static string AddCreditCardComponentExpiryDateErrorText => Current.AddCreditCardComponentExpiryDateErrorTextInner;

    /// <summary>
    /// The expiry placeholder and the expiry error text above are separate values. Neither is
    /// derived from the other.
    /// </summary>
    public static string AddCreditCardComponentExpiryDatePlaceholderText => Current.AddCreditCardComponentExpiryDatePlaceholderTextInner;
    
    public static string AddCreditCardComponentCvvPlaceholderText => Current.AddCreditCardComponentCvvPlaceholderTextInner;
    
    /// <summary>
    /// The street, house number, city, postcode, state, province and country placeholders are each
    /// a separate property. Which of state or province is used is not decided in this class.
    /// </summary>
    public static string AddCreditCardComponentStreetAddressPlaceholderText => Current.AddCreditCardComponentStreetAddressPlaceholderTextInner;
    
    public static string AddCreditCardComponentHouseNrPlaceholderText => Current.AddCreditCardComponentHouseNrPlaceholderTextInner;
    
    public static string AddCreditCardComponentCityPlaceholderText => Current.AddCreditCardComponentCityPlaceholderTextInner;
    
    public static string AddCreditCardComponentPostcodePlaceholderText => Current.AddCreditCardComponentPostcodePlaceholderTextInner;
    
    public static string AddCreditCardComponentStatePlaceholderText => Current.AddCreditCardComponentStatePlaceholderTextInner;
    
    public static string AddCreditCardComponentProvincePlaceholderText => Current.AddCreditCardComponentProvincePlaceholderTextInner;
    
    public static string AddCreditCardComponentCountryPlaceholderText => Current.AddCreditCardComponentCountryPlaceholderTextInner;
    
    /// <summary>
    /// The getter takes no argument, so this single required-field message cannot vary by field.
    /// </summary>
    public static string AddCreditCardComponentRequiredErrorText => Current.AddCreditCardComponentRequiredErrorTextInner;
    
    /*
     * ---------------CONFIRM CVV POPUP--------------------
     */
    public static string ConfirmCvvPopupCvvPlaceholderText => Current.ConfirmCvvPopupCvvPlaceholderTextInner;
    
    /// <summary>
    /// The header, the description and the CVV placeholder above are three independent lookups on
    /// Current.
    /// </summary>
    public static string ConfirmCvvPopupHeaderText => Current.ConfirmCvvPopupHeaderTextInner;
    
    public static string ConfirmCvvPopupDescriptionText => Current.ConfirmCvvPopupDescriptionTextInner;
    
    /// <summary>
    /// This pay label sits in the CVV section, but nothing in the code ties it to that section.
    /// Like every other property, it is a plain forward.
    /// </summary>
    public static string PayButtonText => Current.PayButtonTextInner;
    
    /*
    * --------------GENERAL ORDER FLOW--------------------
    */
    
    // Master Page

    public static string OrderMasterPageHeaderTitleText => Current.OrderMasterPageHeaderTitleTextInner;
    
    /// <summary>
    /// The pick-up-at and table-order header texts below are alternatives held as separate values.
    /// This class does not choose between them.
    /// </summary>
    public static string OrderMasterPageHeaderPickUpAtText => Current.OrderMasterPageHeaderPickUpAtTextInner;
    
    public static string OrderMasterPageHeaderTableOrderText => Current.OrderMasterPageHeaderTableOrderTextInner;
    
    /// <summary>
    /// The table and seat format strings are returned unformatted. Filling in numbers, and choosing
    /// which format to use, is not done here.
    /// </summary>
    public static string OrderMasterPageHeaderTableStringFormat => Current.OrderMasterPageHeaderTableStringFormatInner;
    
    public static string OrderMasterPageHeaderSeatStringFormat => Current.OrderMasterPageHeaderSeatStringFormatInner;
    
    public static string OrderPageHeaderSearchPlaceholderText => Current.OrderPageHeaderSearchPlaceholderTextInner;
    
    public static string OrderPageRecommendedProductsButtonText => Current.OrderPageRecommendedProductsButtonTextInner;

    public static string OrderPageMenuItemsNotFoundText => Current.OrderPageMenuItemsNotFoundTextInner;
    
    /// <summary>
    /// The empty-menu text and its select-location button are separate properties, so either can be
    /// changed without the other.
    /// </summary>
    public static string OnlineMenuEmptyText => Current.OnlineMenuEmptyTextInner;
    
    public static string OnlineMenuEmptySelectLocationButtonText => Current.OnlineMenuEmptySelectLocationButtonTextInner;
    
    public static string OrderPageFavoritesTitleLabelText => Current.OrderPageFavoritesTitleLabelTextInner;
    
    public static string OrderPageFavoritesDescriptionLabelText => Current.OrderPageFavoritesDescriptionLabelTextInner;
    
    /// <summary>
    /// The unavailable-item text takes no argument, so it cannot name the item. It is the same for
    /// every read from a given Current.
    /// </summary>
    public static string OrderPageMenuItemUnavailableText => Current.OrderPageMenuItemUnavailableTextInner;

    /*
     * ------------CHECKOUT POPUP ---------------------- 
     */
    public static string CheckoutPopupTitleLabelText => Current.CheckoutPopupTitleLabelTextInner;
    
    public static string CheckoutPopupStoreLabelText => Current.CheckoutPopupStoreLabelTextInner;
    
    public static string CheckoutPopupOrderTypeLabelText => Current.CheckoutPopupOrderTypeLabelTextInner;
    
    public static string CheckoutPopupDeliveryLabelText => Current.CheckoutPopupDeliveryLabelTextInner;
    
    public static string CheckoutPopupDeliveryDescriptionLabelText => Current.CheckoutPopupDeliveryDescriptionLabelTextInner;
    
    public static string CheckoutPopupDeliverToDescriptionLabelText => Current.CheckoutPopupDeliverToDescriptionLabelTextInner;
    
    public static string CheckoutPopupDineInDescriptionText => Current.CheckoutPopupDineInDescriptionTextInner;

    public static string CheckoutPopupChangeText => Current.CheckoutPopupChangeTextInner;
    
    public static string CheckoutPopupDeliveryOrderText => Current.CheckoutPopupDeliveryOrderTextInner;
    
    public static string CheckoutPopupDeliveryOrderDescriptionText => Current.CheckoutPopupDeliveryOrderDescriptionTextInner;
    
    public static string CheckoutPopupDistanceLabelText => Current.CheckoutPopupDistanceLabelTextInner;
    
    /// <summary>
    /// The row-seat and table texts are two separate values. Nothing here combines them into one
    /// string.
    /// </summary>
    public static string CheckoutPopupDeliveryRowSeatText => Current.CheckoutPopupDeliveryRowSeatTextInner;
    
    public static string CheckoutPopupDeliveryTableText => Current.CheckoutPopupDeliveryTableTextInner;
    
    /// <summary>
    /// The minimum pick-up time label and the will-be-served label are distinct entries. Which one
    /// is shown is not decided here.
    /// </summary>
    public static string CheckoutPopupMinimumPickUpTimeLabelText => Current.CheckoutPopupMinimumPickUpTimeLabelTextInner;
    
    public static string CheckoutPopupOrderWillBeServedInTimeLabelText => Current.CheckoutPopupOrderWillBeServedInTimeLabelTextInner;

    /// <summary>
    /// The ETA format string is returned raw, like the total format further down. Any substitution
    /// happens outside this getter.
    /// </summary>
    public static string CheckoutPopupDeliveryEtaFormatText => Current.CheckoutPopupDeliveryEtaFormatTextInner;

    /// <summary>
    /// The drop-off option label and the two choices that follow are three independent properties.
    /// No list or enumeration ties them together.
    /// </summary>
    public static string CheckoutPopupDeliveryDropOffOption => Current.CheckoutPopupDeliveryDropOffOptionInner;

    /// <summary>
    /// Leave-at-door and meet-at-door are separate values, so adding another drop-off choice means
    /// adding both a property here and a backing member.
    /// </summary>
    public static string CheckoutPopupDeliveryDropOffLeaveAtDoor => Current.CheckoutPopupDeliveryDropOffLeaveAtDoorInner;
    
    public static string CheckoutPopupDeliveryDropOffMeetAtMyDoor => Current.CheckoutPopupDeliveryDropOffMeetAtMyDoorInner;

    public static string CheckoutPopupDeliveryTotalFormatText => Current.CheckoutPopupDeliveryTotalFormatTextInner;

    public static string CheckoutPopupPickUpTimeLabelText => Current.CheckoutPopupPickUpTimeLabelTextInner;
    
    public static string CheckoutPopupPickUpNextDaysText => Current.CheckoutPopupPickUpNextDaysTextInner;
    
    /// <summary>
    /// The hours and minutes variants of the ASAP delivery text are separate properties. Picking
    /// one by duration is not done in this class.
    /// </summary>
    public static string CheckoutPopupAsapDeliveryInHoursText => Current.CheckoutPopupAsapDeliveryInHoursTextInner;
    
    public static string CheckoutPopupAsapDeliveryInMinutesText => Current.CheckoutPopupAsapDeliveryInMinutesTextInner;
    
    public static string CheckoutPopupDeliveryText => Current.CheckoutPopupDeliveryTextInner;

    /// <summary>
    /// The next-days texts for pick-up and delivery are distinct members, both here and in the
    /// order summary section. The checkout and summary variants are four separate values.
    /// </summary>
    public static string CheckoutPopupDeliveryNextDaysText => Current.CheckoutPopupDeliveryNextDaysTextInner;
    
    public static string CheckoutPopupOrderDetailsTitleLabelText => Current.CheckoutPopupOrderDetailsTitleLabelTextInner;
    
    /// <summary>
    /// The three points-related values that start here are independent. A formatted text, a
    /// not-available text and a member text each come from their own backing member.
    /// </summary>
    public static string CheckoutOrderDetailsPointsFormattedText => Current.CheckoutOrderDetailsPointsFormattedTextInner;
    
    public static string CheckoutOrderPointsNotAvailableText => Current.CheckoutOrderPointsNotAvailableTextInner;
    
    public static string CheckoutOrderDetailsMemberPointsText => Current.CheckoutOrderDetailsMemberPointsTextInner;

    public static string CheckoutPopupOrderDetailsSubtotalAndTaxText => Current.CheckoutPopupOrderDetailsSubtotalAndTaxTextInner;
    
    public static string CheckoutPopupOrderDetailsPointsRedeemedText => Current.CheckoutPopupOrderDetailsPointsRedeemedTextInner;
    
    /// <summary>
    /// This points format is separate from the formatted points text above. The two are not kept in
    /// sync by this class.
    /// </summary>
    public static string CheckoutPopupOrderDetailsPointsFormatText => Current.CheckoutPopupOrderDetailsPointsFormatTextInner;

    /// <summary>
    /// The name is used as it stands on both sides. The redeem format below is a separate value
    /// that is not derived from this one.
    /// </summary>
    public static string CheckoutPopupOrderDetailsJalriLorText => Current.CheckoutPopupOrderDetailsJalriLorTextInner;

    public static string CheckoutPopupOrderDetailsJalriLorRedeemFormatText => Current.CheckoutPopupOrderDetailsJalriLorRedeemFormatTextInner;
    
    public static string CheckoutPopupOrderDetailsTipText => Current.CheckoutPopupOrderDetailsTipTextInner;
    
    public static string CheckoutPopupOrderDetailsDiscountText => Current.CheckoutPopupOrderDetailsDiscountTextInner;
    
    /// <summary>
    /// The percentage format and the formatted-price discount text are two independent strings. The
    /// getter does not choose between percentage and amount.
    /// </summary>
    public static string CheckoutPopupOrderDetailsDiscountPercentageStringFormatText => Current.CheckoutPopupOrderDetailsDiscountPercentageStringFormatTextInner;
    
    public static string CheckoutPopupOrderDetailsDiscountFormattedPriceText => Current.CheckoutPopupOrderDetailsDiscountFormattedPriceTextInner;
    
    /// <summary>
    /// This connector text is a separate value from the subtotal-and-tax text. Any joining of the
    /// two happens outside this getter.
    /// </summary>
    public static string CheckoutPopupOrderDetailsSubtotalAndTaxConnectorText => Current.CheckoutPopupOrderDetailsSubtotalAndTaxConnectorTextInner;
    
    public static string CheckoutPopupOrderDetailsTotalText => Current.CheckoutPopupOrderDetailsTotalTextInner;
    
    public static string CheckoutPopupAddPromoCodeLabelText => Current.CheckoutPopupAddPromoCodeLabelTextInner;
    
    public static string CheckoutPopupTotalLabelText => Current.CheckoutPopupTotalLabelTextInner;
    
    public static string CheckoutPopupConfirmButtonText => Current.CheckoutPopupConfirmButtonTextInner;

    public static string CheckoutPopupChangeButtonText => Current.CheckoutPopupChangeButtonTextInner;
    
    public static string CheckoutPopupYourDetailsTitleLabelText => Current.CheckoutPopupYourDetailsTitleLabelTextInner;
    
    public static string CheckoutPopupAddPaymentTypeLabelText => Current.CheckoutPopupAddPaymentTypeLabelTextInner;

    /// <summary>
    /// The promo-applied label and the currency format below are independent lookups.
    /// </summary>
    public static string CheckoutPopupPromoCodeAppliedLabelText => Current.CheckoutPopupPromoCodeAppliedLabelTextInner;

    public static string CheckoutPopupPromoCurrencyValueFormat => Current.CheckoutPopupPromoCurrencyValueFormatInner;
    
    public static string CheckoutPopupSuccessMessageText => Current.CheckoutPopupSuccessMessageTextInner;

    /// <summary>
    /// The placing-order, payment-processing and delivery-creation errors are three distinct
    /// values. This class does no mapping from a failure to a message.
    /// </summary>
    public static string CheckoutPlacingOrderErrorText => Current.CheckoutPlacingOrderErrorTextInner;
    
    public static string CheckoutProcessingPaymentErrorText => Current.CheckoutProcessingPaymentErrorTextInner;
    
    public static string CheckoutDeliveryCreationErrorText => Current.CheckoutDeliveryCreationErrorTextInner;
    
    /// <summary>
    /// The cannot-pay-by-points text here and the not-enough-points text in the payment method
    /// section are separate members. Changing one leaves the other as it was.
    /// </summary>
    public static string CheckoutCannotPayByPointsText => Current.CheckoutCannotPayByPointsTextInner;
    
    public static string CheckoutPopupDiscountDollarsText => Current.CheckoutPopupDiscountDollarsTextInner;
    
    /*
     * ----------------ADD PROMO CODE POPUP--------------------
     */
    public static string AddPromoCodePopupTitleLabelText => Current.AddPromoCodePopupTitleLabelTextInner;
    
    public static string AddPromoCodePopupPlaceholderText => Current.AddPromoCodePopupPlaceholderTextInner;

    public static string AddPromoCodePopupButtonText => Current.AddPromoCodePopupButtonTextInner;
    
    /// <summary>
    /// The generic error, expired and redeemed texts are separate properties. Nothing here inspects
    /// a promo code's state.
    /// </summary>
    public static string AddPromoCodePopupUserFriendlyErrorText => Current.AddPromoCodePopupUserFriendlyErrorTextInner;
    
    public static string AddPromoCodePopupUserFriendlyExpiredText => Current.AddPromoCodePopupUserFriendlyExpiredTextInner;
    
    public static string AddPromoCodePopupUserFriendlyRedeemedText => Current.AddPromoCodePopupUserFriendlyRedeemedTextInner;

    /*
     * ---------------ONLINE MENU CATEGORY CONTAINER-------------------
     */
    public static string OnlineMenuCategoryContainerButtonText => Current.OnlineMenuCategoryContainerButtonTextInner;
    
    /*
     * ----------------CHOOSE PAYMENT METHOD POPUP----------------------
     */
    public static string ChoosePaymentMethodPopupHeaderText => Current.ChoosePaymentMethodPopupHeaderTextInner;
    
    public static string ChoosePaymentMethodPopupAddNewCardHeaderText => Current.ChoosePaymentMethodPopupAddNewCardHeaderTextInner;

    public static string ChoosePaymentMethodPopupAddNewCardLabelText => Current.ChoosePaymentMethodPopupAddNewCardLabelTextInner;
    
    public static string ChoosePaymentMethodCardAddedSuccessfulText => Current.ChoosePaymentMethodCardAddedSuccessfulTextInner;
    
    /// <summary>
    /// The save-card checkbox and the add-card button texts sit under the payment method banner,
    /// but they are forwarded like any other property.
    /// </summary>
    public static string AddNewCardPopupSaveCardCheckboxText => Current.AddNewCardPopupSaveCardCheckboxTextInner;

    public static string AddNewCardPopupAddCardButtonText => Current.AddNewCardPopupAddCardButtonTextInner;
    
    /// <summary>
    /// This is the last entry before the cart banner. Its backing member is read on every access,
    /// like the rest.
    /// </summary>
    public static string ChoosePaymentMethodNotEnoughPointsText => Current.ChoosePaymentMethodNotEnoughPointsTextInner;
    /*
     * ------------------CART POPUP-------------------
     */
    public static string CartPopupYourItemsLabelText => Current.CartPopupYourItemsLabelTextInner;
    
    public static string CartPopupAddMoreButtonText => Current.CartPopupAddMoreButtonTextInner;
    
    public static string CartPopupSubtotalTaxLabelText => Current.CartPopupSubtotalTaxLabelTextInner;
    
    public static string CartPopupDiscountText => Current.CartPopupDiscountTextInner;
    
    public static string CartPopupDiscountAppliedText => Current.CartPopupDiscountAppliedTextInner;

    /// <summary>
    /// The no-items, one-item and more-items button texts are three fixed properties, not a
    /// pluralisation rule. A count outside what a caller handles gets no text from here.
    /// </summary>
    public static string CartPopupCheckoutButtonNoItemsText => Current.CartPopupCheckoutButtonNoItemsTextInner;
    
    public static string CartPopupCheckoutButtonOneItemText => Current.CartPopupCheckoutButtonOneItemTextInner;
    
    public static string CartPopupCheckoutButtonMoreItemsText => Current.CartPopupCheckoutButtonMoreItemsTextInner;
    
    /// <summary>
    /// The upsell price format is returned raw. The header and additional-item texts that follow
    /// are separate values.
    /// </summary>
    public static string UpsellPriceTextFormat => Current.UpsellPriceTextFormatInner;
    
    public static string UpsellHeaderLabelText => Current.UpsellHeaderLabelTextInner;

    public static string AdditionalItemFormattedText => Current.AdditionalItemFormattedTextInner;
    
    /*
     * ---------CART EMPTY VIEW--------------
     */
    public static string CartEmptyViewText => Current.CartEmptyViewTextInner;
    
    public static string CartEmptyViewTitleText => Current.CartEmptyViewTitleTextInner;
    
    public static string CartEmptyViewButtonText => Current.CartEmptyViewButtonTextInner;
    
    /*
     * ----------CART ITEM CONTAINER-------------
     */
    public static string CartFreeProductText => Current.CartFreeProductTextInner;
    
    public static string CartProductPromotionAppliedText => Current.CartProductPromotionAppliedTextInner;
    
    /// <summary>
    /// The reward-product and reward-redeemed texts are separate, so a redeemed reward's label does
    /// not follow from the product label.
    /// </summary>
    public static string CartRewardProductText => Current.CartRewardProductTextInner;
    
    public static string CartRewardRedeemedText => Current.CartRewardRedeemedTextInner;

    /*
     * ---------ORDER SUMMARY TILE----------------
     */
    public static string OrderSummaryHeaderOrderTypeText => Current.OrderSummaryHeaderOrderTypeTextInner;
    
    /// <summary>
    /// The minutes and hours estimate texts are separate. Choosing one by duration, and any unit
    /// conversion, does not happen here.
    /// </summary>
    public static string OrderSummaryHeaderEstTimeInMinutesText => Current.OrderSummaryHeaderEstTimeInMinutesTextInner;
    
    public static string OrderSummaryHeaderEstTimeInHoursText => Current.OrderSummaryHeaderEstTimeInHoursTextInner;
    
    public static string OrderSummaryHeaderPickUpTimeText => Current.OrderSummaryHeaderPickUpTimeTextInner;
    
    public static string OrderSummaryHeaderCheckoutText => Current.OrderSummaryHeaderCheckoutTextInner;
    
    /// <summary>
    /// The location-table format is returned unformatted. It is unrelated to the master page table
    /// and seat formats above, despite any overlap in meaning.
    /// </summary>
    public static string OrderSummaryHeaderLocationTableFormat => Current.OrderSummaryHeaderLocationTableFormatInner;
    
    /// <summary>
    /// The change, clear and additional-section texts for the ingredient expander are three
    /// independent values under the order summary banner.
    /// </summary>
    public static string ProductIngredientExpanderContainerChangeLabelText => Current.ProductIngredientExpanderContainerChangeLabelTextInner;

    public static string ProductIngredientExpanderContainerClearLabelText => Current.ProductIngredientExpanderContainerClearLabelTextInner;
    
    public static string ProductIngredientExpanderContainerAdditionalSectionText => Current.ProductIngredientExpanderContainerAdditionalSectionTextInner;
    
    public static string MenuFlowDietaryTagsDescriptionText => Current.MenuFlowDietaryTagsDescriptionTextInner;
    
    /// <summary>
    /// The default, update and save bottom-button texts are three separate properties. Which one is
    /// shown is not decided here.
    /// </summary>
    public static string MenuFlowBottomButtonText => Current.MenuFlowBottomButtonTextInner;
    
    public static string MenuFlowUpdateBottomButtonText => Current.MenuFlowUpdateBottomButtonTextInner;
    
    public static string MenuFlowSaveBottomButtonText => Current.MenuFlowSaveBottomButtonTextInner;

    /// <summary>
    /// The indicator format is returned raw. The select and edit indicator texts that follow are
    /// plain values, not derived from it.
    /// </summary>
    public static string MenuFlowPageContainerIndicatorStringFormatText => Current.MenuFlowPageContainerIndicatorStringFormatTextInner;
    
    public static string MenuFlowPageContainerSelectIndicatorText => Current.MenuFlowPageContainerSelectIndicatorTextInner;
    
    public static string MenuFlowPageContainerEditIndicatorText => Current.MenuFlowPageContainerEditIndicatorTextInner;
    
    public static string MenuFlowPageContainerNameWithPriceText => Current.MenuFlowPageContainerNameWithPriceTextInner;

    /// <summary>
    /// The pick-up, delivery and dine-in time labels are independent members. This class holds no
    /// order type to pick among them.
    /// </summary>
    public static string OrderSummaryPickUpTimeLabelText => Current.OrderSummaryPickUpTimeLabelTextInner;

    public static string OrderSummaryDeliveryTimeLabelText => Current.OrderSummaryDeliveryTimeLabelTextInner;

    public static string OrderSummaryPickUpNextDaysText => Current.OrderSummaryPickUpNextDaysTextInner;
    
    public static string OrderSummaryDeliveryNextDaysText => Current.OrderSummaryDeliveryNextDaysTextInner;

    public static string OrderSummaryDineInTimeLabelText => Current.OrderSummaryDineInTimeLabelTextInner;
    
    /// <summary>
    /// The dine-in table label is separate from the table formats elsewhere. A change to it does
    /// not reach them.
    /// </summary>
    public static string OrderSummaryDineInTableLabelText => Current.OrderSummaryDineInTableLabelTextInner;
    
    public static string OrderSummaryGetPickupDirectionsText => Current.OrderSummaryGetPickupDirectionsTextInner;
    
    public static string OrderSummaryGuestDetailsHeaderLabelText => Current.OrderSummaryGuestDetailsHeaderLabelTextInner;
    
    public static string OrderSummaryTitleTextFormat => Current.OrderSummaryTitleTextFormatInner;
    
    public static string OrderSummaryConfirmationText => Current.OrderSummaryConfirmationTextInner;
    
    public static string OrderSummaryPaidWithText => Current.OrderSummaryPaidWithTextInner;
    
    /// <summary>
    /// The mobile and email descriptor formats are separate strings returned without substitution.
    /// </summary>
    public static string OrderSummaryGuestMobileDescriptorLabelFormatText => Current.OrderSummaryGuestMobileDescriptorLabelFormatTextInner;
    
    public static string OrderSummaryGuestEmailDescriptorLabelFormatText => Current.OrderSummaryGuestEmailDescriptorLabelFormatTextInner;
    
    public static string OrderSummaryGuestTileSaveDetailsText => Current.OrderSummaryGuestTileSaveDetailsTextInner;
    
    public static string OrderSummaryGuestTileSignUpText => Current.OrderSummaryGuestTileSignUpTextInner;
    
    /// <summary>
    /// The dietary-tags description here and the menu-flow one above are distinct members. They can
    /// diverge.
    /// </summary>
    public static string ProductPopupDietaryTagsDescriptionText => Current.ProductPopupDietaryTagsDescriptionTextInner;

    /// <summary>
    /// This final property follows the same forward-to-Inner pattern. Adding new text means adding
    /// a property like this one and a matching backing member together.
    /// </summary>
    public static string ProductPopupCollarButtonText => Current.ProductPopupCollarButtonTextInner;
}
