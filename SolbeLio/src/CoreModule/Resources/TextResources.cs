/*
 * Exposes user-facing text as static properties, each of which forwards to the instance held in
 * Current, so callers can read TextResources.SomeText without keeping a reference to any instance.
 * The class is abstract, so any non-null Current is an instance of a derived type, and each
 * property reads that instance's matching Inner member on every access. Nothing is cached:
 * assigning a different instance to Current changes what every later read returns, while strings
 * already read keep their old values. Current starts out null, so it must be assigned before the
 * first property is read, or that read throws a NullReferenceException.
 */
namespace SolbeLio.CoreModule.Resources;

public abstract partial class TextResources
{
    /// <summary>
    /// The null! initializer only silences the nullable warning; the property really holds null
    /// until some code assigns it, and every static property below dereferences it. The setter is
    /// public and has no checks, so the last assignment wins and that instance answers all reads
    /// that follow.
    /// </summary>
    public static TextResources Current { get; set; } = null!;
    
    /// <summary>
    /// These compile-time constants do not go through Current, so they read the same whichever
    /// instance is installed. Being private, they can be reached only from inside TextResources.
    /// </summary>
    private const string Cancel = "Cancel";
    private const string Reward = "Reward";
    private const string EmailAddressIncorrectMessage = "The email address is incorrect.";
    /// <summary>
    /// The currency symbol comes from the active instance and is looked up again on every read. A
    /// label built once from it will not follow a later change of Current unless it reads the
    /// property again.
    /// </summary>
    public static string CurrencyCharacter => Current.CurrencyCharacterInner;
    /// <summary>
    /// The kilojoule and calorie texts each have a single-value and a Range variant. All four read
    /// separate Inner members, so an instance supplies each wording on its own.
    /// </summary>
    public static string KilojoulesFormattedText => Current.KilojoulesFormattedTextInner;
    public static string KilojoulesRangeFormattedText => Current.KilojoulesRangeFormattedTextInner;
    public static string CaloriesFormattedText => Current.CaloriesFormattedTextInner;
    public static string CaloriesRangeFormattedText => Current.CaloriesRangeFormattedTextInner;
    /// <summary>
    /// The price texts are not built from CurrencyCharacter in this class; each comes straight from
    /// its own member of Current, including the one named WithoutCurrency.
    /// </summary>
    public static string PriceFormattedText => Current.PriceFormattedTextInner;
    public static string PriceFormattedWithoutCurrencyText => Current.PriceFormattedWithoutCurrencyTextInner;
    public static string QuantityFormattedText => Current.QuantityFormattedTextInner;
    public static string PointsFormattedText => Current.PointsFormattedTextInner;
    public static string Ampersand => Current.AmpersandInner;
    /// <summary>
    /// These error texts also dereference Current, so an error handler that runs before Current is
    /// assigned will throw when it reads them.
    /// </summary>
    public static string GenericErrorText => Current.GenericErrorTextInner;
    public static string SessionExpiredErrorText => Current.SessionExpiredErrorTextInner;
    public static string OpenInGoogleMapsText => Current.OpenInGoogleMapsTextInner;
    public static string OpenInMapsText => Current.OpenInMapsTextInner;
    /// <summary>
    /// CancelText goes through Current, while the private Cancel constant above stays fixed, so the
    /// two can return different strings depending on the installed instance.
    /// </summary>
    public static string CancelText => Current.CancelTextInner;
    /// <summary>
    /// Each payment method label is a separate Inner member. The public properties have no setters,
    /// so callers can change these texts only by installing a different Current.
    /// </summary>
    public static string ApplePayText => Current.ApplePayTextInner;
    public static string GooglePayText => Current.GooglePayTextInner;
    public static string AccountChargeText => Current.AccountChargeTextInner;
    public static string PayPalText => Current.PayPalTextInner;
    public static string BankTransferText => Current.BankTransferTextInner;
    public static string ProductAddedToasterText => Current.ProductAddedToasterTextInner;
    public static string DiscountAddedToasterText => Current.DiscountAddedToasterTextInner;
    /// <summary>
    /// Whatever string the instance returns here is passed on unchanged; this class does not check
    /// the contents of format strings.
    /// </summary>
    public static string CreditCardNumberDisplayStringFormat => Current.CreditCardNumberDisplayStringFormatInner;
    /// <summary>
    /// Separators also come from the instance, so the hyphen, minus and point dividers can vary
    /// with Current rather than being fixed characters.
    /// </summary>
    public static string HyphenDividerText => Current.HyphenDividerTextInner;
    public static string MinusText => Current.MinusTextInner;
    public static string PointDividerText => Current.PointDividerTextInner;
    public static string PointDividerWithoutSpacesText => Current.PointDividerWithoutSpacesTextInner;
    public static string InBracketsTextFormat => Current.InBracketsTextFormatInner;
    /// <summary>
    /// Each of these order-mode texts returns the raw string from Current and fills in no values
    /// itself, so any formatting is done by the code that reads it.
    /// </summary>
    public static string DineInTableFormat => Current.DineInTableFormatInner;
    public static string PickUpFormat => Current.PickUpFormatInner;
    public static string PickedUpFormat => Current.PickedUpFormatInner;
    public static string DeliveryFromToFormat => Current.DeliveryFromToFormatInner;
    public static string DeliveryFromFormat => Current.DeliveryFromFormatInner;
    public static string DateWithTimeText => Current.DateWithTimeTextInner;
    
    // HomePageComponent
    public static string HomePageGuestWelcomeText => Current.HomePageGuestWelcomeTextInner;
    /// <summary>
    /// The guest and member welcome texts are separate members. Nothing here chooses between them;
    /// the reading code picks one.
    /// </summary>
    public static string HomePageMemberWelcomeText => Current.HomePageMemberWelcomeTextInner;

    public static string HomePageBrandsContainerTitleText => Current.HomePageBrandsContainerTitleTextInner;

    /// <summary>
    /// The declaration is wrapped onto two lines only for length and forwards to Current exactly
    /// like its one-line neighbours.
    /// </summary>
    public static string HomePageBrandsContainerDescriptionText =>
        Current.HomePageBrandsContainerDescriptionTextInner;

    public static string HomePageWhatsNewContainerTitleText => Current.HomePageWhatsNewContainerTitleTextInner;
    public static string HomePageWhatsNewContainerButtonText => Current.HomePageWhatsNewContainerButtonTextInner;
    public static string HomePageOffersContainerTitleText => Current.HomePageOffersContainerTitleTextInner;
    public static string HomePageEmailResentText => Current.HomePageEmailResentTextInner;
    public static string HomePageOpenCardText => Current.HomePageOpenCardTextInner;

    // HomePageCardsOrderNowView
    public static string HomePageOrderNowText => Current.HomePageOrderNowTextInner;

    /// <summary>
    /// This property sits outside the neighbouring section comments but works the same way,
    /// forwarding to its own Inner member.
    /// </summary>
    public static string NewBadgeControlText => Current.NewBadgeControlTextInner;

    // OpeningStatusIndicator
    public static string OpeningStatusIndicatorOpeningText => Current.OpeningStatusIndicatorOpeningTextInner;

    /// <summary>
    /// Each of the four opening status texts has its own Inner member. The class holds no logic for
    /// picking which status applies.
    /// </summary>
    public static string OpeningStatusIndicatorClosingSoonText =>
        Current.OpeningStatusIndicatorClosingSoonTextInner;

    public static string OpeningStatusIndicatorClosingText => Current.OpeningStatusIndicatorClosingTextInner;

    public static string OpeningStatusIndicatorOrderingNotAvailableText =>
        Current.OpeningStatusIndicatorOrderingNotAvailableTextInner;

    // CurrentlyPlacedOrderComponent

    public static string CurrentlyPlacedOrderOrderNumberFormattedText =>
        Current.CurrentlyPlacedOrderOrderNumberFormattedTextInner;

    /// <summary>
    /// Each currently placed order text is read on demand, so a card showing them must read the
    /// properties again to reflect a new Current.
    /// </summary>
    public static string CurrentlyPlacedOrderCardHeaderText => Current.CurrentlyPlacedOrderCardHeaderTextInner;
    public static string CurrentlyPlacedOrderLocationLabelText => Current.CurrentlyPlacedOrderLocationLabelTextInner;

    public static string CurrentlyPlacedOrderPickupDateLabelText =>
        Current.CurrentlyPlacedOrderPickupDateLabelTextInner;

    /// <summary>
    /// The pick-up and delivery variants of the date and next-days texts read separate members, so
    /// each order mode can be worded independently.
    /// </summary>
    public static string CurrentlyPlacedOrderPickUpNextDaysText => Current.CurrentlyPlacedOrderPickUpNextDaysTextInner;

    public static string CurrentlyPlacedOrderPickupDateDeliveryText =>
        Current.CurrentlyPlacedOrderPickupDateDeliveryTextInner;

    public static string CurrentlyPlacedOrderDeliveryNextDaysText =>
        Current.CurrentlyPlacedOrderDeliveryNextDaysTextInner;

    public static string CurrentlyPlacedOrderDeliveryByText => Current.CurrentlyPlacedOrderDeliveryByTextInner;

    public static string CurrentlyPlacedOrderCardOrderDetailsButtonText =>
        Current.CurrentlyPlacedOrderCardOrderDetailsButtonTextInner;

    public static string CurrentlyPlacedOrderCardTrackDeliveryButtonText =>
        Current.CurrentlyPlacedOrderCardTrackDeliveryButtonTextInner;

    /// <summary>
    /// This table format is a separate member from DineInTableFormat above. Changing one wording on
    /// the instance leaves the other unchanged.
    /// </summary>
    public static string CurrentlyPlacedOrderTableTextFormat => Current.CurrentlyPlacedOrderTableTextFormatInner;

    public static string CurrentlyPlacedOrderDeliverToText => Current.CurrentlyPlacedOrderDeliverToTextInner;
    public static string CurrentlyPlacedOrderAtLocationText => Current.CurrentlyPlacedOrderAtLocationTextInner;

    /// <summary>
    /// The address format is returned as stored on the instance; no address parts are inserted
    /// here.
    /// </summary>
    public static string CurrentlyPlacedOrderDeliveryAddressFormat =>
        Current.CurrentlyPlacedOrderDeliveryAddressFormatInner;

    public static string CurrentlyPlacedOrderCardArrivalButtonText =>
        Current.CurrentlyPlacedOrderCardArrivalButtonTextInner;

    // Order OnGoing
    public static string LastOrderCardComponentTitleText => Current.LastOrderCardComponentTitleTextInner;
    public static string LastOrderCardComponentLinkText => Current.LastOrderCardComponentLinkTextInner;
    public static string LastOrderCardComponentButtonText => Current.LastOrderCardComponentButtonTextInner;
    /// <summary>
    /// LastOrderCard and PastOrderCard each have their own OrderDateTextFormat and
    /// PointsStringFormat members, so the two cards can format dates and points differently.
    /// </summary>
    public static string LastOrderCardComponentOrderDateTextFormat => Current.LastOrderCardComponentOrderDateTextFormatInner;
    public static string LastOrderCardComponentPointsStringFormat => Current.LastOrderCardComponentPointsStringFormatInner;
    
    // ValidationPendingComponent
    public static string ValidationPendingComponentTitleLabelText => Current.ValidationPendingComponentTitleLabelTextInner;

    /// <summary>
    /// This ValidationPending set matches RegistrationSuccessfulPopup's set further down, with user
    /// email, support, first, resend, middle, change and support button texts. It reads distinct
    /// Inner members, though, so editing one set does not change the other.
    /// </summary>
    public static string ValidationPendingComponentUserEmailLabelText =>
        Current.ValidationPendingComponentUserEmailLabelTextInner;

    public static string ValidationPendingComponentSupportLabelText =>
        Current.ValidationPendingComponentSupportLabelTextInner;

    public static string ValidationPendingComponentFirstLabelText => Current.ValidationPendingComponentFirstLabelTextInner;

    public static string ValidationPendingComponentResendButtonText =>
        Current.ValidationPendingComponentResendButtonTextInner;

    public static string ValidationPendingComponentMiddleLabelText =>
        Current.ValidationPendingComponentMiddleLabelTextInner;

    public static string ValidationPendingComponentChangeButtonText =>
        Current.ValidationPendingComponentChangeButtonTextInner;

    public static string ValidationPendingComponentSupportButtonText =>
        Current.ValidationPendingComponentSupportButtonTextInner;

    // LogInComponent
    public static string LogInWithAppleLabelText => Current.LogInWithAppleLabelTextInner;
    /// <summary>
    /// Log-in and sign-up labels come in parallel pairs for Apple, Facebook and mobile number, and
    /// each label in a pair has its own Inner member.
    /// </summary>
    public static string LogInWithFacebookLabelText => Current.LogInWithFacebookLabelTextInner;
    public static string LogInWithMobileNumberLabelText => Current.LogInWithMobileNumberLabelTextInner;
    public static string SignUpWithAppleLabelText => Current.SignUpWithAppleLabelTextInner;
    public static string SignUpWithFacebookLabelText => Current.SignUpWithFacebookLabelTextInner;
    public static string SignUpWithMobileNumberLabelText => Current.SignUpWithMobileNumberLabelTextInner;
    public static string LogInPageValidatingDetailsText => Current.LogInPageValidatingDetailsTextInner;
    public static string LogInPageDisclaimerLabelText => Current.LogInPageDisclaimerLabelTextInner;
    public static string TermsAndConditionsLabelText => Current.TermsAndConditionsLabelTextInner;
    public static string PrivacyStatementLabelText => Current.PrivacyStatementLabelTextInner;
    public static string LogInLabelText => Current.LogInLabelTextInner;
    public static string MobileNumberPlaceholderEntryText => Current.MobileNumberPlaceholderEntryTextInner;
    /// <summary>
    /// The mobile number and password placeholders each have an Obligatory variant backed by a
    /// separate member; which one a field shows is not decided in this class.
    /// </summary>
    public static string ObligatoryMobileNumberPlaceholderEntryText => Current.ObligatoryMobileNumberPlaceholderEntryTextInner;
    /// <summary>
    /// These are log-in error texts for an incomplete number, an existing member and a number that
    /// was not found. The sign-up not-valid and already-exists errors further down read different
    /// members.
    /// </summary>
    public static string NotCompleteMobileNumberValidationErrorText => Current.NotCompleteMobileNumberValidationErrorTextInner;
    public static string MemberExistMobileNumberValidationErrorText => Current.MemberExistMobileNumberValidationErrorTextInner;
    public static string LogInMobileNumberNotFoundErrorText => Current.LogInMobileNumberNotFoundErrorTextInner;
    public static string PasswordPlaceholderEntryText => Current.PasswordPlaceholderEntryTextInner;
    public static string ObligatoryPasswordPlaceholderEntryText => Current.ObligatoryPasswordPlaceholderEntryTextInner;
    public static string PasswordIncorrectErrorText => Current.PasswordIncorrectErrorTextInner;
    public static string ForgotPasswordButtonText => Current.ForgotPasswordButtonTextInner;
    public static string LogInButtonText => Current.LogInButtonTextInner;
    public static string ReceivePromoHeaderLabelText => Current.ReceivePromoHeaderLabelTextInner;
    public static string ReceivePromoDescriptionLabelText => Current.ReceivePromoDescriptionLabelTextInner;
    public static string TermsOfUseHeaderLabelText => Current.TermsOfUseHeaderLabelTextInner;
    public static string TermsOfUseDescriptionLabelText => Current.TermsOfUseDescriptionLabelTextInner;
    
    // SignUpComponent
    public static string LogInTabText => Current.LogInTabTextInner;
    /// <summary>
    /// The log-in and sign-up tab texts sit in the sign-up section but are read through Current
    /// like the rest.
    /// </summary>
    public static string SignUpTabText => Current.SignUpTabTextInner;
    public static string SignUpDescriptionLabelText => Current.SignUpDescriptionLabelTextInner;
    public static string DetailsSectionLabelText => Current.DetailsSectionLabelTextInner;
    public static string SecuritySectionLabelText => Current.SecuritySectionLabelTextInner;
    public static string PreferencesAndTermsSectionLabelText => Current.PreferencesAndTermsSectionLabelTextInner;
    public static string CreateAccountButtonText => Current.CreateAccountButtonTextInner;
    public static string FirstNameEntryPlaceholderText => Current.FirstNameEntryPlaceholderTextInner;
    public static string ObligatoryFirstNameEntryPlaceholderText => Current.ObligatoryFirstNameEntryPlaceholderTextInner;
    public static string LastNameEntryPlaceholderText => Current.LastNameEntryPlaceholderTextInner;
    public static string ObligatoryLastNameEntryPlaceholderText => Current.ObligatoryLastNameEntryPlaceholderTextInner;
    public static string SignUpMobileNumberVerifyButtonText => Current.SignUpMobileNumberVerifyButtonTextInner;
    public static string BirthdayPickerPlaceholderText => Current.BirthdayPickerPlaceholderTextInner;
    /// <summary>
    /// The birthday picker has plain and Optional placeholder texts, each read from a separate
    /// member of Current.
    /// </summary>
    public static string BirthdayPickerPlaceholderOptionalText => Current.BirthdayPickerPlaceholderOptionalTextInner;
    public static string BirthdayPickerHintText => Current.BirthdayPickerHintTextInner;
    public static string SignUpMobileNumberNotValidErrorText => Current.SignUpMobileNumberNotValidErrorTextInner;
    public static string SignUpMobileNumberExistErrorText => Current.SignUpMobileNumberExistErrorTextInner;
    public static string SignUpVerificationCodeErrorText => Current.SignUpVerificationCodeErrorTextInner;
    public static string EmailEntryPlaceholderText => Current.EmailEntryPlaceholderTextInner;
    public static string ObligatoryEmailEntryPlaceholderText => Current.ObligatoryEmailEntryPlaceholderTextInner;
    public static string SignUpEmailNotValidErrorText => Current.SignUpEmailNotValidErrorTextInner;
    public static string SignUpEmailExistErrorText => Current.SignUpEmailExistErrorTextInner;
    public static string ProgramTermsLinkButtonText => Current.ProgramTermsLinkButtonTextInner;
    public static string ApplicationTermsLinkButtonText => Current.ApplicationTermsLinkButtonTextInner;
    public static string BirthdayPickerClearButtonText => Current.BirthdayPickerClearButtonTextInner;
    /// <summary>
    /// MandatoryFieldErrorText is a single shared text, separate from the Obligatory placeholder
    /// texts, and comes from its own member.
    /// </summary>
    public static string MandatoryFieldErrorText => Current.MandatoryFieldErrorTextInner;
    public static string BirthdayPickerAgeRequirementNotMetText => Current.BirthdayPickerAgeRequirementNotMetTextInner;
    public static string MobileNumberEntryCodePickerPrefixText => Current.MobileNumberEntryCodePickerPrefixTextInner;
    
    // MobileNumberEntry + VerificationCodeEntry + PasswordEntry
    public static string MobileNumberValidHintText => Current.MobileNumberValidHintTextInner;
    /// <summary>
    /// VerificationCodeEntryButtonTextText and VerificationCodeHintTextText end in TextText, and
    /// their Inner members carry the same doubled suffix, so any reference must use the names
    /// exactly as written.
    /// </summary>
    public static string VerificationCodeEntryButtonTextText => Current.VerificationCodeEntryButtonTextTextInner;
    public static string VerificationCodeHintTextText => Current.VerificationCodeHintTextTextInner;
    public static string VerificationCodeEntryPlaceholderText => Current.VerificationCodeEntryPlaceholderTextInner;
    public static string PasswordValidText => Current.PasswordValidTextInner;
    
    // LocationTileComponent
    public static string OrderHereButtonText => Current.OrderHereButtonTextInner;
    public static string DistanceFromLocationText => Current.DistanceFromLocationTextInner;
    public static string LocationTileLocationDetailsText => Current.LocationTileLocationDetailsTextInner;
    /// <summary>
    /// Even the ellipsis on the location tile is read from the instance rather than fixed here.
    /// </summary>
    public static string LocationTileEllipsisText => Current.LocationTileEllipsisTextInner;
    
    // OnboardingComponent
    public static string OnboardingInitialViewButtonText => Current.OnboardingInitialViewButtonTextInner;
    public static string OnboardingStepsViewButtonSkipText => Current.OnboardingStepsViewButtonSkipTextInner;
    public static string OnboardingStepsViewButtonDoneText => Current.OnboardingStepsViewButtonDoneTextInner;

    // MapComponent
    public static string MapComponentSearchButtonText => Current.MapComponentSearchButtonTextInner;
    /// <summary>
    /// The location services texts are plain forwards; reading them before Current is set throws,
    /// just like the other properties.
    /// </summary>
    public static string LocationServicesDisabledText => Current.LocationServicesDisabledTextInner;
    public static string EnableLocationServicesButtonText => Current.EnableLocationServicesButtonTextInner;
    public static string NoLocationsFoundText => Current.NoLocationsFoundTextInner;
    public static string NoFavouriteStoresText => Current.NoFavouriteStoresTextInner;
    public static string SignUpOrLogInButtonText => Current.SignUpOrLogInButtonTextInner;
    public static string UserNotLoggedInReasonText => Current.UserNotLoggedInReasonTextInner;

    /// <summary>
    /// This label sits apart from the other map texts but behaves the same way.
    /// </summary>
    public static string SelectLocationAsFavouriteLabelText => Current.SelectLocationAsFavouriteLabelTextInner;

    // LocationOpeningDetailsView
    public static string OpeningHoursDateFormat => Current.OpeningHoursDateFormatInner;
    /// <summary>
    /// The directions, call and contact texts each read their own member; the opening hours date
    /// format is also a string from the instance.
    /// </summary>
    public static string DirectionsText => Current.DirectionsTextInner;
    public static string CallText => Current.CallTextInner;
    public static string ContactText => Current.ContactTextInner;
    public static string OpeningHoursComponentViewDetailsText => Current.OpeningHoursComponentViewDetailsTextInner;

    // RegistrationSuccessfulPopup
    public static string RegistrationSuccessfulPopupHeaderLabelText => Current.RegistrationSuccessfulPopupHeaderLabelTextInner;
    /// <summary>
    /// RegistrationSuccessfulPopup has its own header label member rather than reusing the
    /// ValidationPending title, so the two headings can differ.
    /// </summary>
    public static string RegistrationSuccessfulPopupUserEmailLabelText => Current.RegistrationSuccessfulPopupUserEmailLabelTextInner;
    public static string RegistrationSuccessfulPopupSupportLabelText => Current.RegistrationSuccessfulPopupSupportLabelTextInner;
    public static string RegistrationSuccessfulPopupFirstLabelText => Current.RegistrationSuccessfulPopupFirstLabelTextInner;
    public static string RegistrationSuccessfulPopupResendButtonText => Current.RegistrationSuccessfulPopupResendButtonTextInner;
    public static string RegistrationSuccessfulPopupMiddleLabelText => Current.RegistrationSuccessfulPopupMiddleLabelTextInner;
    public static string RegistrationSuccessfulPopupChangeButtonText => Current.RegistrationSuccessfulPopupChangeButtonTextInner;
    public static string RegistrationSuccessfulPopupSupportButtonText => Current.RegistrationSuccessfulPopupSupportButtonTextInner;
    
    // EmailSentPopup
    public static string EmailSentPopupHeaderLabelText => Current.EmailSentPopupHeaderLabelTextInner;
    /// <summary>
    /// EmailSentPopup has no Middle or Change texts, unlike the two similar sets above it.
    /// </summary>
    public static string EmailSentPopupUserEmailLabelText => Current.EmailSentPopupUserEmailLabelTextInner;
    public static string EmailSentPopupSupportLabelText => Current.EmailSentPopupSupportLabelTextInner;
    public static string EmailSentPopupFirstLabelText => Current.EmailSentPopupFirstLabelTextInner;
    public static string EmailSentPopupResendButtonText => Current.EmailSentPopupResendButtonTextInner;
    public static string EmailSentPopupSupportButtonText => Current.EmailSentPopupSupportButtonTextInner;
    
    // ForgotPasswordPopup
    public static string ForgotPasswordPopupTitleLabelText => Current.ForgotPasswordPopupLabelTitleTextInner;
    /// <summary>
    /// The title property just above reads ForgotPasswordPopupLabelTitleTextInner, with Label
    /// before Title, while this member and its neighbours end in LabelTextInner. A rename has to
    /// keep each outer name paired with the inner name it actually reads.
    /// </summary>
    public static string ForgotPasswordPopupDescriptionLabelText => Current.ForgotPasswordPopupDescriptionLabelTextInner;
    public static string ForgotPasswordPopupEmailPlaceholderText => Current.ForgotPasswordPopupEmailPlaceholderTextInner;
    public static string ForgotPasswordPopupBackToLoginButtonText => Current.ForgotPasswordPopupBackToLoginButtonTextInner;
    public static string ForgotPasswordPopupResetPasswordButtonText => Current.ForgotPasswordPopupResetPasswordButtonTextInner;
    public static string ForgotPasswordPopupValidationErrorText => Current.ForgotPasswordPopupValidationErrorTextInner;
    
    // StoreHeaderComponent
    public static string StoreHeaderTitleText => Current.StoreHeaderTitleTextInner;
    /// <summary>
    /// Each store header filter button text is read separately, so adding a filter means adding
    /// both a property here and a matching Inner member that can be reached through Current.
    /// </summary>
    public static string StoreHeaderSearchBarPlaceholderText => Current.StoreHeaderSearchBarPlaceholderTextInner;
    public static string StoreHeaderOpenNowButtonText => Current.StoreHeaderOpenNowButtonTextInner;
    public static string StoreHeaderBrandButtonText => Current.StoreHeaderBrandButtonTextInner;
    public static string StoreHeaderMobileOrderButtonText => Current.StoreHeaderMobileOrderButtonTextInner;
    public static string StoreHeaderFutureOrderingButtonText => Current.StoreHeaderFutureOrderingButtonTextInner;
    
    // ProfilePage
    public static string ProfilePageMyDetailsCardText => Current.ProfilePageMyDetailsCardTextInner;
    public static string ProfilePageMyAddressesCardText => Current.ProfilePageMyAddressesCardTextInner;
    public static string ProfilePageMyCardsCardText => Current.ProfilePageMyCardsCardTextInner;
    public static string ProfilePageMyPermissionsListElementText => Current.ProfilePageMyPermissionsListElementTextInner;
    public static string ProfilePageNutritionalListElementText => Current.ProfilePageNutritionalListElementTextInner;
    public static string ProfilePageHelpListElementText => Current.ProfilePageHelpListElementTextInner;
    public static string ProfilePageLegalListElementText => Current.ProfilePageLegalListElementTextInner;
    public static string ProfilePageEditPasswordListElementText => Current.ProfilePageEditPasswordListElementTextInner;
    public static string ProfilePageLogOutListElementText => Current.ProfilePageLogOutListElementTextInner;
    public static string ProfilePageDeleteAccountListElementText => Current.ProfilePageDeleteAccountListElementTextInner;
    /// <summary>
    /// StoreLocationsElementText appears among the profile page texts but has no ProfilePage
    /// prefix; it is referenced by this exact name.
    /// </summary>
    public static string StoreLocationsElementText => Current.StoreLocationsElementTextInner;
    
    // ProfileNotLoggedInComponent
    public static string ProfileNotLoggedInComponentDescriptionLabelText =>
        Current.ProfileNotLoggedInComponentDescriptionLabelTextInner;

    /// <summary>
    /// Both texts for the not-logged-in profile state come from the active instance.
    /// </summary>
    public static string ProfileNotLoggedInComponentButtonText => Current.ProfileNotLoggedInComponentButtonTextInner;
    
    // ItemUnavailablePopup
    public static string ItemUnavailableTitleText => Current.ItemUnavailableTitleTextInner;
    /// <summary>
    /// ItemUnavailable, TurnOnNotifications, StoreClosed, RemovePaymentMethod and LogOut each
    /// provide Title, Description, Accept and Decline texts. A new popup of the same shape needs
    /// all four properties here, each with a matching Inner member reachable through Current, or
    /// the class will not compile.
    /// </summary>
    public static string ItemUnavailableDescriptionText => Current.ItemUnavailableDescriptionTextInner;
    public static string ItemUnavailableAcceptText => Current.ItemUnavailableAcceptTextInner;
    public static string ItemUnavailableDeclineText => Current.ItemUnavailableDeclineTextInner;
    
    // TurnOnNotifications
    public static string TurnOnNotificationsTitleText => Current.TurnOnNotificationsTitleTextInner;
    public static string TurnOnNotificationsDescriptionText => Current.TurnOnNotificationsDescriptionTextInner;
    public static string TurnOnNotificationsAcceptText => Current.TurnOnNotificationsAcceptTextInner;
    public static string TurnOnNotificationsDeclineText => Current.TurnOnNotificationsDeclineTextInner;
    
    // StoreClosedPopup
    public static string StoreClosedTitleText => Current.StoreClosedTitleTextInner;
    public static string StoreClosedDescriptionText => Current.StoreClosedDescriptionTextInner;
    public static string StoreClosedAcceptText => Current.StoreClosedAcceptTextInner;
    public static string StoreClosedDeclineText => Current.StoreClosedDeclineTextInner;
    
    // RemovePaymentMethodPopup
    public static string RemovePaymentMethodTitleText => Current.RemovePaymentMethodTitleTextInner;
    public static string RemovePaymentMethodDescriptionText => Current.RemovePaymentMethodDescriptionTextInner;
    public static string RemovePaymentMethodAcceptText => Current.RemovePaymentMethodAcceptTextInner;
    public static string RemovePaymentMethodDeclineText => Current.RemovePaymentMethodDeclineTextInner;
    
    // LogOutPopup
    public static string LogOutTitleText => Current.LogOutTitleTextInner;
    public static string LogOutDescriptionText => Current.LogOutDescriptionTextInner;
    public static string LogOutAcceptText => Current.LogOutAcceptTextInner;
    public static string LogOutDeclineText => Current.LogOutDeclineTextInner;
    
    // PastOrderCard
    public static string PastOrderCardComponentTitleText => Current.PastOrderCardComponentTitleTextInner;
    public static string PastOrderCardComponentLinkText => Current.PastOrderCardComponentLinkTextInner;
    public static string PastOrderCardComponentButtonText => Current.PastOrderCardComponentButtonTextInner;
    public static string PastOrderCardComponentOrderDateTextFormat => Current.PastOrderCardComponentOrderDateTextFormatInner;
    /// <summary>
    /// The plural and singular item labels are separate members; choosing between them by count is
    /// left to the caller.
    /// </summary>
    public static string PastOrderCardComponentItemsLabelText => Current.PastOrderCardComponentItemsLabelTextInner;
    public static string PastOrderCardComponentItemLabelText => Current.PastOrderCardComponentItemLabelTextInner;
    public static string PastOrderCardComponentOrderLabelText => Current.PastOrderCardComponentOrderLabelTextInner;
    public static string PastOrderCardComponentPointsStringFormat => Current.PastOrderCardComponentPointsStringFormatInner;
    
    // MyDetailsPopup
    public static string UpdateDetailsButtonText => Current.UpdateDetailsButtonTextInner;
    /// <summary>
    /// The button text and the success text for updating details come from separate members.
    /// </summary>
    public static string UpdateDetailsSuccessfulText => Current.UpdateDetailsSuccessfulTextInner;
    
    // PastOrdersPopup
    public static string PastOrdersPopupNoOrdersTitleLabelText => Current.PastOrdersPopupNoOrdersTitleLabelTextInner;
    /// <summary>
    /// These three texts are for the empty past-orders state; the list title below it is a separate
    /// member.
    /// </summary>
    public static string PastOrdersPopupNoOrdersDescriptionLabelText => Current.PastOrdersPopupNoOrdersDescriptionLabelTextInner;
    public static string PastOrdersPopupNoOrdersButtonText => Current.PastOrdersPopupNoOrdersButtonTextInner;
    public static string PastOrdersPopupTitleLabelText => Current.PastOrdersPopupTitleLabelTextInner;
    
    // PastOrderPopup
    public static string PastOrderPopupOrderDetailsReorderButtonText => Current.PastOrderPopupOrderDetailsReorderButtonTextInner;
    public static string PastOrderPopupOrderDetailsEmailReceiptButtonText => Current.PastOrderPopupOrderDetailsEmailReceiptButtonTextInner;
    /// <summary>
    /// The pick-up and dine-in order number labels are separate members; nothing here checks which
    /// order mode applies.
    /// </summary>
    public static string PastOrderPopupOrderDetailsOrderNumberPickUpLabelText => Current.PastOrderPopupOrderDetailsOrderNumberPickUpLabelTextInner;
    public static string PastOrderPopupOrderDetailsPickUpAtText => Current.PastOrderPopupOrderDetailsPickUpAtTextInner;
    public static string PastOrderPopupOrderDetailsOrderNumberDineInLabelText => Current.PastOrderPopupOrderDetailsOrderNumberDineInLabelTextInner;
    public static string PastOrderReceiptSentText => Current.PastOrderReceiptSentTextInner;

    /// <summary>
    /// This date format is separate from PastOrderCardComponentOrderDateTextFormat, so the past
    /// order popup and the past order card can show dates differently.
    /// </summary>
    public static string PastOrderOrderDateFormatText => Current.PastOrderOrderDateFormatTextInner;
    
    // MyPermissions
    public static string MyPermissionSectionTitleText => Current.MyPermissionSectionTitleTextInner;
    /// <summary>
    /// The permission section title and the marketing opt-in text are plain forwards to Current,
    /// like every other property.
    /// </summary>
    public static string MyPermissionMarketingOptInText => Current.MyPermissionMarketingOptInTextInner;
}
