/*
 * Exposes user-interface text for user-centric apps as static read-only properties. Each property
 * forwards to the member of the same name plus an Inner suffix on the instance returned by
 * Current. The getters are expression-bodied and have no backing field, so every read goes through
 * Current again. Callers therefore get the text of whichever instance Current yields at that
 * moment, not a value captured earlier. No property stores, formats or transforms text; they
 * differ only in which Inner member they read, and their order has no effect on behaviour.
 */
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.CoreModule.Resources;

/// <summary>
/// Resources for ui in user-centric apps.
/// </summary>
public abstract partial class TextResources
{
    /// <summary>
    /// Product popup collar button labels, edit and next. Because nothing is cached here, code that
    /// keeps one of these strings in a field will not follow a later change of the instance behind
    /// Current. Only a fresh read of the property picks up the new text. If Current yields null,
    /// reading this or any other property throws a NullReferenceException, because no getter checks
    /// it.
    /// </summary>
    public static string ProductPopupEditCollarButtonText => Current.ProductPopupEditCollarButtonTextInner;
    public static string ProductPopupNextCollarButtonText => Current.ProductPopupNextCollarButtonTextInner;
    /// <summary>
    /// Rule messages. Every rule in this run has a Valid and an Invalid member except the
    /// member-name rule, which has only an Invalid text. The getters take no input and evaluate
    /// nothing, so deciding whether a check passed, and which variant to show, is up to the caller.
    /// </summary>
    public static string MemberNameRuleInvalidText => Current.MemberNameRuleInvalidTextInner;
    public static string AtLeastOneLowercaseCharacterRuleValidText => Current.AtLeastOneLowercaseCharacterRuleValidTextInner;
    public static string AtLeastOneLowercaseCharacterRuleInvalidText => Current.AtLeastOneLowercaseCharacterRuleInvalidTextInner;
    public static string AtLeastOneSpecialCharacterRuleValidText => Current.AtLeastOneSpecialCharacterRuleValidTextInner;
    public static string AtLeastOneSpecialCharacterRuleInvalidText => Current.AtLeastOneSpecialCharacterRuleInvalidTextInner;
    public static string AtLeastOneUppercaseCharacterRuleValidText => Current.AtLeastOneUppercaseCharacterRuleValidTextInner;
    public static string AtLeastOneUppercaseCharacterRuleInvalidText => Current.AtLeastOneUppercaseCharacterRuleInvalidTextInner;
    public static string ContainsDigitRuleValidText => Current.ContainsDigitRuleValidTextInner;
    public static string ContainsDigitRuleInvalidText => Current.ContainsDigitRuleInvalidTextInner;
    public static string ContainsNoWhiteSpaceRuleValidText => Current.ContainsNoWhiteSpaceRuleValidTextInner;
    public static string ContainsNoWhiteSpaceRuleInvalidText => Current.ContainsNoWhiteSpaceRuleInvalidTextInner;
    /// <summary>
    /// The minimal-length messages take no length argument. Any number the user sees must already
    /// be in the text returned by the instance, or be added by the caller.
    /// </summary>
    public static string MinimalLengthRuleValidText => Current.MinimalLengthRuleValidTextInner;
    public static string MinimalLengthRuleInvalidText => Current.MinimalLengthRuleInvalidTextInner;
    public static string NotEqualRuleValidText => Current.NotEqualRuleValidTextInner;
    public static string NotEqualRuleInvalidText => Current.NotEqualRuleInvalidTextInner;
    /// <summary>
    /// The checkout-as-guest texts are four independent members: title, description and two button
    /// labels, continue and sign-up. Swapping the two button properties at a call site would swap
    /// the visible actions, because nothing here ties a label to its action.
    /// </summary>
    public static string CheckoutAsGuestTitleText => Current.CheckoutAsGuestTitleTextInner;
    public static string CheckoutAsGuestDescriptionText => Current.CheckoutAsGuestDescriptionTextInner;
    public static string CheckoutAsGuestContinueButtonText => Current.CheckoutAsGuestContinueButtonTextInner;
    public static string CheckoutAsGuestSignUpButtonText => Current.CheckoutAsGuestSignUpButtonTextInner;
    /// <summary>
    /// ChangeLocationConfirmText has no ButtonText suffix, unlike its cancel counterpart on the
    /// line above. It still reads ChangeLocationConfirmTextInner, so the public name and the inner
    /// name match apart from the Inner suffix.
    /// </summary>
    public static string ChangeLocationTitleText => Current.ChangeLocationTitleTextInner;
    public static string ChangeLocationDescriptionText => Current.ChangeLocationDescriptionTextInner;
    public static string ChangeLocationCancelButtonText => Current.ChangeLocationCancelButtonTextInner;
    public static string ChangeLocationConfirmText => Current.ChangeLocationConfirmTextInner;
    /// <summary>
    /// The no-connection prompt has a title and a description plus accept and decline labels. These
    /// are four separate members, so a translation can change one without touching the others.
    /// </summary>
    public static string NoConnectionTitleText => Current.NoConnectionTitleTextInner;
    public static string NoConnectionDescriptionText => Current.NoConnectionDescriptionTextInner;
    public static string NoConnectionAcceptText => Current.NoConnectionAcceptTextInner;
    public static string NoConnectionDeclineText => Current.NoConnectionDeclineTextInner;
    /// <summary>
    /// The special-instructions texts come from two groups of members. The Component members cover
    /// the inline field and its clear button; the Popup members cover the popup's title,
    /// placeholder and button. They are read separately, even where the wording could coincide.
    /// </summary>
    public static string SpecialInstructionsComponentSpecialInstructionsText => Current.SpecialInstructionsComponentSpecialInstructionsTextInner;
    public static string SpecialInstructionsComponentClearButtonText => Current.SpecialInstructionsComponentClearButtonTextInner;
    public static string SpecialInstructionsPopupTitleText => Current.SpecialInstructionsPopupTitleTextInner;
    public static string SpecialInstructionsPopupPlaceholderText => Current.SpecialInstructionsPopupPlaceholderTextInner;
    public static string SpecialInstructionsPopupButtonText => Current.SpecialInstructionsPopupButtonTextInner;
    /// <summary>
    /// The change-email popup texts include two distinct error messages, one for an invalid address
    /// and one for an address that already exists, plus a success toaster text. The getters do not
    /// decide which error applies; the caller picks the property that matches its result.
    /// </summary>
    public static string ChangeEmailPopupTitleLabelText => Current.ChangeEmailPopupTitleLabelTextInner;
    public static string ChangeEmailPopupDescriptionLabelText => Current.ChangeEmailPopupDescriptionLabelTextInner;
    public static string ChangeEmailPopupPlaceholderText => Current.ChangeEmailPopupPlaceholderTextInner;
    public static string ChangeEmailPopupEmailNotValidErrorText => Current.ChangeEmailPopupEmailNotValidErrorTextInner;
    public static string ChangeEmailPopupEmailExistErrorText => Current.ChangeEmailPopupEmailExistErrorTextInner;
    public static string ChangeEmailPopupButtonText => Current.ChangeEmailPopupButtonTextInner;
    public static string ChangeEmailPopupSuccessToasterText => Current.ChangeEmailPopupSuccessToasterTextInner;
    public static string AllPromotionsPageTitleLabelText => Current.AllPromotionsPageTitleLabelTextInner;
    /// <summary>
    /// The member card texts for the barcode prompt and the current balance. Neither takes a
    /// balance value, so any figure shown beside them comes from elsewhere.
    /// </summary>
    public static string MemberCardScanBarcodeText => Current.MemberCardScanBarcodeTextInner;
    public static string MemberCardCurrentBalanceText => Current.MemberCardCurrentBalanceTextInner;
    public static string MenuFlowMultiSelectPopupTitleLabelText => Current.MenuFlowMultiSelectPopupTitleLabelTextInner;
    public static string MenuFlowMultiSelectPopupAddOptionTileLabelText => Current.MenuFlowMultiSelectPopupAddOptionTileLabelTextInner;
    /// <summary>
    /// The rewards-count format for the offers collar comes as a singular and a plural member.
    /// Neither getter receives a count, so the caller chooses the form. The format string itself is
    /// returned unchanged, with no arguments applied here.
    /// </summary>
    public static string OffersCollarRewardsCountSingularFormat => Current.OffersCollarRewardsCountSingularFormatInner;
    public static string OffersCollarRewardsCountPluralFormat => Current.OffersCollarRewardsCountPluralFormatInner;
    /// <summary>
    /// ViewOffer and ViewOffers are separate singular and plural labels, read from their own inner
    /// members. The caller picks between them, as with the count formats above.
    /// </summary>
    public static string OffersCollarViewOfferText => Current.OffersCollarViewOfferTextInner;
    public static string OffersCollarViewOffersText => Current.OffersCollarViewOffersTextInner;
    public static string LoyaltyProgramTitle => Current.LoyaltyProgramTitleInner;
    public static string LoyaltyProgramPurchaseText => Current.LoyaltyProgramPurchaseTextInner;
    public static string LoyaltyProgramFreeText => Current.LoyaltyProgramFreeTextInner;
    public static string MemberPointsTilePointsText => Current.MemberPointsTilePointsTextInner;
    public static string MemberPointsTileCurrencyText => Current.MemberPointsTileCurrencyTextInner;
    public static string MemberPointsTileDiscountDollarsTitleText => Current.MemberPointsTileDiscountDollarsTitleTextInner;
    public static string RecentActivityTitle => Current.RecentActivityTitleInner;
    public static string RecentActivityViewAllText => Current.RecentActivityViewAllTextInner;
    /// <summary>
    /// Both Format-suffixed recent-activity members return raw format strings. Filling in the date
    /// or points value is left to whoever reads them, since these properties only forward the
    /// string.
    /// </summary>
    public static string RecentActivityViewOrderDateTextFormat => Current.RecentActivityViewOrderDateTextFormatInner;
    public static string RecentActivityViewPointsStringFormat => Current.RecentActivityViewPointsStringFormatInner;
    public static string AccountSettingsText => Current.AccountSettingsTextInner;
    public static string AppVersionPrefixText => Current.AppVersionPrefixTextInner;
    public static string OfferTimerComponentText => Current.OfferTimerComponentTextInner;
    public static string OfferTileIsExclusiveLabelText => Current.OfferTileIsExclusiveLabelTextInner;
    public static string OfferTileViewDetailsLabelText => Current.OfferTileViewDetailsLabelTextInner;
    public static string CartExpiredPopupHeaderText => Current.CartExpiredPopupHeaderTextInner;
    public static string CartExpiredPopupDescriptionText => Current.CartExpiredPopupDescriptionTextInner;
    public static string CartExpiredPopupButtonText => Current.CartExpiredPopupButtonTextInner;
    public static string CallOutPopupBottomButtonText => Current.CallOutPopupBottomButtonTextInner;
    /// <summary>
    /// TableOrderingTitle reads TableOrderingInner, an inner member whose name has no Title part,
    /// unlike every other pairing in this run. Renaming either side has to keep this exact pair
    /// connected.
    /// </summary>
    public static string TableOrderingTitle => Current.TableOrderingInner;
    public static string TableOrderingDescription => Current.TableOrderingDescriptionInner;
    public static string TableOrderingChangeSeatTitle => Current.TableOrderingChangeSeatTitleInner;
    public static string TableOrderingChangeSeatDescription => Current.TableOrderingChangeSeatDescriptionInner;
    public static string TableOrderingChangeSeatInPlacedOrderTitle => Current.TableOrderingChangeSeatInPlacedOrderTitleInner;
    public static string TableOrderingChangeSeatInPlacedOrderDescription => Current.TableOrderingChangeSeatInPlacedOrderDescriptionInner;
    public static string TableOrderingButtonText => Current.TableOrderingButtonTextInner;
    /// <summary>
    /// The table-ordering scanner texts cover the scanner popup, the confirmation step with its
    /// confirm and cancel buttons, and manual table-number entry with header, description and
    /// placeholder. Each is a separate member, so the screens can be reworded independently.
    /// </summary>
    public static string TableOrderingScannerPopupTitle => Current.TableOrderingScannerPopupTitleInner;
    public static string TableOrderingScannerPopupDescription => Current.TableOrderingScannerPopupDescriptionInner;
    public static string TableOrderingScannerPopupButtonText => Current.TableOrderingScannerPopupButtonTextInner;
    public static string TableOrderingScannerTableText => Current.TableOrderingScannerTableTextInner;
    public static string TableOrderingScannerConfirmationText => Current.TableOrderingScannerConfirmationTextInner;
    public static string TableOrderingScannerConfirmationButtonText => Current.TableOrderingScannerConfirmationButtonTextInner;
    public static string TableOrderingScannerConfirmationCancelButtonText => Current.TableOrderingScannerConfirmationCancelButtonTextInner;
    public static string TableOrderingScannerSelectTableNumberHeaderText => Current.TableOrderingScannerSelectTableNumberHeaderTextInner;
    public static string TableOrderingScannerSelectTableNumberDescriptionText => Current.TableOrderingScannerSelectTableNumberDescriptionTextInner;
    public static string TableOrderingScannerSelectTableNumberPlaceholderText => Current.TableOrderingScannerSelectTableNumberPlaceholderTextInner;
    public static string TableOrderingSelectTableNumberComponentHintText => Current.TableOrderingSelectTableNumberComponentHintTextInner;
    public static string TableOrderingFloatingButtonTitle => Current.TableOrderingFloatingButtonTitleInner;
    public static string TableOrderingBringToTheTableComponentTitle => Current.TableOrderingBringToTheTableComponentTitleInner;
    public static string TableOrderingBringToTheTableComponentButtonText => Current.TableOrderingBringToTheTableComponentButtonTextInner;
    public static string TableOrderingBringToTheTableComponentLocationText => Current.TableOrderingBringToTheTableComponentLocationTextInner;
    /// <summary>
    /// TableOrderingBringToTheTableComponentDescriptionFormat is the only Format-suffixed member in
    /// the bring-to-the-table group. It is returned as a raw format string; the other members of
    /// the group are plain labels.
    /// </summary>
    public static string TableOrderingBringToTheTableComponentDescriptionFormat => Current.TableOrderingBringToTheTableComponentDescriptionFormatInner;
    public static string TableOrderingBringToTheTableComponentScanQrText => Current.TableOrderingBringToTheTableComponentScanQrTextInner;
    public static string TableOrderingBringToTheTableComponentEnterManuallyText => Current.TableOrderingBringToTheTableComponentEnterManuallyTextInner;
    public static string ConfirmChangeSeatTitle => Current.ConfirmChangeSeatTitleInner;
    public static string ConfirmChangeSeatButtonText => Current.ConfirmChangeSeatButtonTextInner;
    /// <summary>
    /// The camera permission texts are split by platform. The Ios members describe the alert after
    /// permission was denied, and the Android members describe a rationale alert. Each platform has
    /// its own title, message, accept and cancel members, so one platform's wording can change
    /// without affecting the other.
    /// </summary>
    public static string IosCameraPermissionDeniedAlertTitle => Current.IosCameraPermissionDeniedAlertTitleInner;
    public static string IosCameraPermissionDeniedAlertMessage => Current.IosCameraPermissionDeniedAlertMessageInner;
    public static string IosCameraPermissionDeniedAlertAccept => Current.IosCameraPermissionDeniedAlertAcceptInner;
    public static string IosCameraPermissionDeniedAlertCancel => Current.IosCameraPermissionDeniedAlertCancelInner;

    public static string AndroidCameraRationaleAlertTitle => Current.AndroidCameraRationaleAlertTitleInner;
    public static string AndroidCameraRationaleAlertMessage => Current.AndroidCameraRationaleAlertMessageInner;
    public static string AndroidCameraRationaleAlertAccept => Current.AndroidCameraRationaleAlertAcceptInner;
    public static string AndroidCameraRationaleAlertCancel => Current.AndroidCameraRationaleAlertCancelInner;
    /// <summary>
    /// The set-PIN texts form their own group, apart from the PIN-entry group further down. Each
    /// group has its own forgot-PIN and collar button labels and its own error text. Set-PIN alone
    /// has the confirm-PIN placeholder and the mismatch error used when the two entries differ.
    /// </summary>
    public static string AccountChargeSetPinTitle => Current.AccountChargeSetPinTitleInner;
    public static string AccountChargeSetPinDescription => Current.AccountChargeSetPinDescriptionInner;
    public static string AccountChargeSetPinEntryPlaceholder => Current.AccountChargeSetPinEntryPlaceholderInner;
    public static string AccountChargeSetPinConfirmPinEntryPlaceholder => Current.AccountChargeSetPinConfirmPinEntryPlaceholderInner;
    public static string AccountChargeSetPinForgotPinButtonText => Current.AccountChargeSetPinForgotPinButtonTextInner;
    public static string AccountChargeSetPinCollarButtonText => Current.AccountChargeSetPinCollarButtonTextInner;
    public static string AccountChargeSetPinSuccessToasterText => Current.AccountChargeSetPinSuccessToasterTextInner;
    public static string AccountChargeSetPinErrorText => Current.AccountChargeSetPinErrorTextInner;
    public static string AccountChargeSetPinConfirmPinNotMatchErrorText => Current.AccountChargeSetPinConfirmPinNotMatchErrorTextInner;
    public static string AccountChargePinTitle => Current.AccountChargePinTitleInner;
    public static string AccountChargePinDescription => Current.AccountChargePinDescriptionInner;
    public static string AccountChargePinEntryPlaceholder => Current.AccountChargePinEntryPlaceholderInner;
    public static string AccountChargePinForgotPinButtonText => Current.AccountChargePinForgotPinButtonTextInner;
    public static string AccountChargePinCollarButtonText => Current.AccountChargePinCollarButtonTextInner;
    public static string AccountChargePinErrorText => Current.AccountChargePinErrorTextInner;
    /// <summary>
    /// AccountChargeForgotPinTitleLabelText reads AccountChargeForgotPinLabelTitleTextInner. Label
    /// and Title appear in the opposite order from the public name, so a search for the public name
    /// with Inner appended will not find this inner member.
    /// </summary>
    public static string AccountChargeForgotPinTitleLabelText => Current.AccountChargeForgotPinLabelTitleTextInner;
    public static string AccountChargeForgotPinDescriptionLabelText => Current.AccountChargeForgotPinDescriptionLabelTextInner;
    public static string AccountChargeForgotPinEmailPlaceholderText => Current.AccountChargeForgotPinEmailPlaceholderTextInner;
    public static string AccountChargeForgotPinCollarButtonText => Current.AccountChargeForgotPinCollarButtonTextInner;
    public static string AccountChargeForgotPinValidationErrorText => Current.AccountChargeForgotPinValidationErrorTextInner;
    public static string AccountChargeForgotPinEmailDoesNotMatchMemberEmail => Current.AccountChargeForgotPinEmailDoesNotMatchMemberEmailInner;

    /// <summary>
    /// The wallet balance stack offers both a plain balance text and a balance format string.
    /// Callers that insert an amount use the Format member, because the plain one takes no
    /// arguments and is returned as is.
    /// </summary>
    public static string WalletBalanceStackTitleText => Current.WalletBalanceStackTitleTextInner;
    public static string WalletBalanceStackBalanceTextFormat => Current.WalletBalanceStackBalanceTextFormatInner;
    public static string WalletBalanceStackBalanceText => Current.WalletBalanceStackBalanceTextInner;
    public static string WalletInGameTileTapAndPlayText => Current.WalletInGameTileTapAndPlayTextInner;
    public static string WalletInGameTileDescriptionText => Current.WalletInGameTileDescriptionTextInner;
    public static string WalletInGameTileTapAndPlayMoreInfoText => Current.WalletInGameTileTapAndPlayMoreInfoTextInner;
    /// <summary>
    /// The in-game tile has non-button cash-out and deposit texts here, and separate button labels
    /// further down in this run. They read different inner members, so the button captions and the
    /// descriptive texts can differ.
    /// </summary>
    public static string WalletInGameTileCashOutText => Current.WalletInGameTileCashOutTextInner;
    public static string WalletInGameTileDepositText => Current.WalletInGameTileDepositTextInner;
    public static string WalletInGameTileOpenCardText => Current.WalletInGameTileOpenCardTextInner;
    public static string WalletInGameTileAccountText => Current.WalletInGameTileAccountTextInner;
    public static string WalletInGameTileLastPlayText => Current.WalletInGameTileLastPlayTextInner;
    public static string WalletInGameTileLiveInPlayText => Current.WalletInGameTileLiveInPlayTextInner;
    public static string WalletInGameTileCashOutButtonText => Current.WalletInGameTileCashOutButtonTextInner;
    public static string WalletInGameTileDepositButtonText => Current.WalletInGameTileDepositButtonTextInner;
    public static string WalletInGameTileTransferButtonText => Current.WalletInGameTileTransferButtonTextInner;

    public static string OpeningHoursComponentClosedText => Current.OpeningHoursComponentClosedTextInner;
    /// <summary>
    /// OpeningHoursComponentTimeFormat is returned as a raw format string. Applying it to an actual
    /// time, and choosing the closed text instead when a location is closed, happens outside this
    /// property.
    /// </summary>
    public static string OpeningHoursComponentTimeFormat => Current.OpeningHoursComponentTimeFormatInner;
    public static string NoOnlineOrdersBannerText => Current.NoOnlineOrdersBannerTextInner;

    public static string ProductSizingOptionsContainerTitleText => Current.ProductSizingOptionsContainerTitleTextInner;
    public static string ProductSizingOptionsContainerEditButtonText => Current.ProductSizingOptionsContainerEditButtonTextInner;

    /// <summary>
    /// The tip-to-skip texts mostly come in pairs: a label and a matching Format member for the
    /// current bid, the wait time, the minimum gratuity and the no-tip wait time. The title and
    /// description stand alone. Each Format member is returned unformatted for the caller to fill
    /// in.
    /// </summary>
    public static string TipToSkipTitleText => Current.TipToSkipTitleTextInner;
    public static string TipToSkipDescriptionText => Current.TipToSkipDescriptionTextInner;
    public static string TipToSkipCurrentBidText => Current.TipToSkipCurrentBidTextInner;
    public static string TipToSkipCurrentBidFormatText => Current.TipToSkipCurrentBidFormatTextInner;
    public static string TipToSkipWaitTimeText => Current.TipToSkipWaitTimeTextInner;
    public static string TipToSkipWaitTimeFormatText => Current.TipToSkipWaitTimeFormatTextInner;
    public static string TipToSkipMinimumGratuityText => Current.TipToSkipMinimumGratuityTextInner;
    public static string TipToSkipMinimumGratuityFormatText => Current.TipToSkipMinimumGratuityFormatTextInner;
    public static string TipToSkipNoTipWaitTimeText => Current.TipToSkipNoTipWaitTimeTextInner;
    public static string TipToSkipNoTipWaitTimeFormatText => Current.TipToSkipNoTipWaitTimeFormatTextInner;

    public static string RewardsStatusTitleText => Current.RewardsStatusTitleTextInner;
    public static string RewardsStatusToGoText => Current.RewardsStatusToGoTextInner;
    /// <summary>
    /// The rewards page has three count variants: no rewards, one reward and multiple rewards. It
    /// also has separate welcome texts for members with and without rewards. Nothing here counts
    /// rewards, so the caller maps its count onto one of these members.
    /// </summary>
    public static string RewardsPageMyRewardsSectionTitle => Current.RewardsPageMyRewardsSectionTitleInner;
    public static string RewardsPageNoRewardsText => Current.RewardsPageNoRewardsTextInner;
    public static string RewardsPageOneRewardText => Current.RewardsPageOneRewardTextInner;
    public static string RewardsPageMultipleRewardsText => Current.RewardsPageMultipleRewardsTextInner;
    public static string RewardsPageWelcomeText => Current.RewardsPageWelcomeTextInner;
    public static string RewardsPageWelcomeTextNoRewardsText => Current.RewardsPageWelcomeTextNoRewardsTextInner;
    public static string RewardsPageNoRewardsWelcomeTextText => Current.RewardsPageNoRewardsWelcomeTextTextInner;
    public static string RewardsPageDiscountDollarsRulesText => Current.RewardsPageDiscountDollarsRulesTextInner;
    public static string RewardsPagePointsRulesText => Current.RewardsPagePointsRulesTextInner;

    /// <summary>
    /// The small rewards status component has only two count variants. One member covers both zero
    /// and one, and the other is for multiple rewards. This differs from the three-way split used
    /// on the rewards page above.
    /// </summary>
    public static string SmallRewardsStatusComponentOneOrZeroRewardsCountText => Current.SmallRewardsStatusComponentOneOrZeroRewardsCountTextInner;
    public static string SmallRewardsStatusComponentMultipleRewardsCountText => Current.SmallRewardsStatusComponentMultipleRewardsCountTextInner;

    /// <summary>
    /// The small balance tile has a general title and a discount-dollars title, plus points and
    /// redemption-rate texts. Which title applies depends on the caller, since both are always
    /// readable.
    /// </summary>
    public static string SmallBalanceTileTitleText => Current.SmallBalanceTileTitleTextInner;
    public static string SmallBalanceDiscountDollarsTileTitleText => Current.SmallBalanceDiscountDollarsTileTitleTextInner;
    public static string SmallBalanceTilePointsText => Current.SmallBalanceTilePointsTextInner;
    public static string SmallBalanceTileRedemptionRateDescriptionText => Current.SmallBalanceTileRedemptionRateDescriptionTextInner;

    public static string RewardPopupButtonText => Current.RewardPopupButtonTextInner;
    public static string RewardAlreadyInCartText => Current.RewardAlreadyInCartTextInner;
    public static string RewardAlreadyAssignedToProductText => Current.RewardAlreadyAssignedToProductTextInner;
    public static string RewardNoItemInCartErrorText => Current.RewardNoItemInCartErrorTextInner;
    public static string RewardAddItemInCartSuccessText => Current.RewardAddItemInCartSuccessTextInner;
    /// <summary>
    /// RewardPopupExpText reads RewardItemTileExpTextInner, the same inner member that
    /// RewardItemTileExpText reads further down. Read through the same Current instance, both
    /// return an identical string, so changing that one inner value changes the reward popup and
    /// the reward item tile together.
    /// </summary>
    public static string RewardPopupExpText => Current.RewardItemTileExpTextInner;
    /// <summary>
    /// RewardPopupExpiresInText likewise shares RewardItemTileExpiresInTextInner with
    /// RewardItemTileExpiresInText. The two properties cannot carry different wording unless one of
    /// them is pointed at another inner member.
    /// </summary>
    public static string RewardPopupExpiresInText => Current.RewardItemTileExpiresInTextInner;

    /// <summary>
    /// The order-details texts come in two reward/free pairs, one for item tiles and one for
    /// menu-flow activation tiles, each read from its own inner member. There are also add and
    /// remove labels and a paid-with label.
    /// </summary>
    public static string OrderDetailsItemTileAddText => Current.OrderDetailsItemTileAddTextInner;
    public static string OrderDetailsItemTileRemoveText => Current.OrderDetailsItemTileRemoveTextInner;
    public static string OrderDetailsItemTileRewardText => Current.OrderDetailsItemTileRewardTextInner;
    public static string OrderDetailsItemTileFreeText => Current.OrderDetailsItemTileFreeTextInner;
    public static string OrderDetailsMenuFlowActivationTileRewardText => Current.OrderDetailsMenuFlowActivationTileRewardTextInner;
    public static string OrderDetailsMenuFlowActivationTileFreeText => Current.OrderDetailsMenuFlowActivationTileFreeTextInner;
    public static string OrderDetailsComponentPaidWithText => Current.OrderDetailsComponentPaidWithTextInner;

    public static string MemberPointsProgressTileTitle => Current.MemberPointsProgressTileTitleInner;
    public static string MemberPointsProgressTilePointsSuffix => Current.MemberPointsProgressTilePointsSuffixInner;
    public static string MemberPointsProgressTileDescription => Current.MemberPointsProgressTileDescriptionInner;

    public static string RewardsListPopupYourRewardsText => Current.RewardsListPopupYourRewardsTextInner;
    public static string RewardsListPopupDescriptionText => Current.RewardsListPopupDescriptionTextInner;
    public static string RewardItemTileButtonText => Current.RewardItemTileButtonTextInner;
    public static string RewardItemTileExpText => Current.RewardItemTileExpTextInner;
    public static string RewardItemTileExpiresInText => Current.RewardItemTileExpiresInTextInner;
    public static string RewardItemTileExpDateFormat => Current.RewardItemTileExpDateFormatInner;

    /// <summary>
    /// The cart header has three applied-discount variants: percentage, amount, and amount with
    /// cents. The caller selects the variant that fits the discount and supplies any values; these
    /// properties only return the stored text.
    /// </summary>
    public static string CartHeaderButtonsComponentDiscountCodeText => Current.CartHeaderButtonsComponentDiscountCodeTextInner;
    public static string CartHeaderButtonsComponentDiscountPercentageAppliedText => Current.CartHeaderButtonsComponentDiscountPercentageAppliedTextInner;
    public static string CartHeaderButtonsComponentDiscountAmountAppliedText => Current.CartHeaderButtonsComponentDiscountAmountAppliedTextInner;
    public static string CartHeaderButtonsComponentDiscountAmountWithCentsAppliedText => Current.CartHeaderButtonsComponentDiscountAmountWithCentsAppliedTextInner;
    public static string CartHeaderButtonsComponentRedeemRewardsText => Current.CartHeaderButtonsComponentRedeemRewardsTextInner;

    public static string TipTileSkipText => Current.TipTileSkipTextInner;
    public static string TipTileEditText => Current.TipTileEditTextInner;
    /// <summary>
    /// TipPercentageFormattedText and TipSelectionComponentTotalAmountTextFormat are returned as
    /// unformatted strings. The tile and selection labels around them are plain texts that take no
    /// values.
    /// </summary>
    public static string TipPercentageFormattedText => Current.TipPercentageFormattedTextInner;
    public static string TipSelectionComponentTotalAmountTextFormat => Current.TipSelectionComponentTotalAmountTextFormatInner;
    public static string TipSelectionComponentSelectTipAmountText => Current.TipSelectionComponentSelectTipAmountTextInner;
    public static string TipSelectionComponentEnterCustomTipAmountText => Current.TipSelectionComponentEnterCustomTipAmountTextInner;
    /// <summary>
    /// The drop-off section has two choice labels, leave at door and meet at my door. It also has a
    /// section heading and an optional-instructions label, each read from the inner member of the
    /// same name.
    /// </summary>
    public static string DropOffSectionComponentLeaveAtDoor => Current.DropOffSectionComponentLeaveAtDoorInner;
    public static string DropOffSectionComponentMeetAtMyDoor => Current.DropOffSectionComponentMeetAtMyDoorInner;
    public static string DropOffSectionComponentDropOffOptions => Current.DropOffSectionComponentDropOffOptionsInner;
    public static string DropOffSectionComponentInstructionsOptional => Current.DropOffSectionComponentInstructionsOptionalInner;
    

    /// <summary>
    /// The contact-us texts cover the sent and failed-to-send results, the form labels, the
    /// placeholders for the two pickers and the email validation error. Choosing the result text
    /// after a send attempt is left to the caller.
    /// </summary>
    public static string ContactUsPopupContactFormSentText => Current.ContactUsPopupContactFormSentTextInner;
    public static string ContactUsPopupFailedToSendText => Current.ContactUsPopupFailedToSendTextInner;
    public static string ContactUsText => Current.ContactUsTextInner;
    public static string HowCanWeHelpYouText => Current.HowCanWeHelpYouTextInner;
    public static string ContactUsCommentText => Current.ContactUsCommentTextInner;
    public static string ContactUsSubmitText => Current.ContactUsSubmitTextInner;
    public static string ContactUsContactReasonPickerPlaceholder => Current.ContactUsContactReasonPickerPlaceholderInner;
    public static string ContactUsStoresPickerPlaceholder => Current.ContactUsStoresPickerPlaceholderInner;
    public static string ContactUsEmailValidationErrorText => Current.ContactUsEmailValidationErrorTextInner;
    /// <summary>
    /// SelectText has no screen prefix in its name, unlike its neighbours. It reads SelectTextInner
    /// like the rest, and any screen can use it.
    /// </summary>
    public static string SelectText => Current.SelectTextInner;
    
    /// <summary>
    /// The discount-dollars status texts include balance and points titles, an order-now button, a
    /// dollars label, a progress text and a redemption-rate description. Any amounts or progress
    /// values shown beside them are not produced here.
    /// </summary>
    public static string DiscountDollarsStatusBalanceTitleText => Current.DiscountDollarsStatusBalanceTitleTextInner;
    public static string DiscountDollarsStatusPointsTitleText => Current.DiscountDollarsStatusPointsTitleTextInner;
    public static string DiscountDollarsStatusOrderNowButtonText => Current.DiscountDollarsStatusOrderNowButtonTextInner;
    public static string DiscountDollarsStatusDollarsText => Current.DiscountDollarsStatusDollarsTextInner;
    public static string DiscountDollarsStatusProgressText => Current.DiscountDollarsStatusProgressTextInner;
    public static string DiscountDollarsStatusRedemptionRateDescriptionText => Current.DiscountDollarsStatusRedemptionRateDescriptionTextInner;
    
    /// <summary>
    /// The checkout discount-dollars title follows the same pattern: it forwards to
    /// CheckoutDiscountDollarsTitleTextInner on the instance returned by Current, and reads it
    /// again on every access.
    /// </summary>
    public static string CheckoutDiscountDollarsTitleText => Current.CheckoutDiscountDollarsTitleTextInner;
}
