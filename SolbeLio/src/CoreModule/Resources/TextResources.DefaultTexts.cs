/*
 * Holds the default English text and format patterns for TextResources, one protected virtual
 * get-only auto-property per entry, grouped in regions by screen or component. Each initializer
 * runs once when an instance is built. A derived class can override any single entry without
 * touching the others, including entries that share identical text. Entries with {0}, {1} and
 * similar items are .NET composite format strings; bare patterns such as "hh:mmtt" carry no braces
 * and suit DateTime.ToString(format), since string.Format returns such text unchanged. Regions
 * only fold code in the editor, so repeated region names change nothing.
 */
namespace SolbeLio.CoreModule.Resources
{
    public abstract partial class TextResources
    {
        /// <summary>
        /// A single-character currency mark. The price and balance patterns in this class write
        /// their own literal "$" inside the format text. Overriding this property alone therefore
        /// leaves patterns such as PriceFormattedTextInner and
        /// WalletBalanceStackBalanceTextFormatInner unchanged; each needs its own override to
        /// switch symbol.
        /// </summary>
        protected virtual string CurrencyCharacterInner { get; } = "$";

        /// <summary>
        /// Composite format with one item. The custom pattern "0" rounds to a whole number and adds
        /// no group separator, so 1234.4 gives "1234 kj" and 8.7 gives "9 kj". The unit is literal
        /// text, so the value is printed as given with no conversion.
        /// </summary>
        protected virtual string KilojoulesFormattedTextInner { get; } = "{0:0} kj";

        /// <summary>
        /// Two items filled by argument position: the first value lands before the hyphen and the
        /// second after it, each rounded to a whole number, so 800.2 and 1200.7 give "800 - 1201
        /// kj". Swapping the arguments swaps the printed order; nothing here sorts them.
        /// </summary>
        protected virtual string KilojoulesRangeFormattedTextInner { get; } = "{0:0} - {1:0} kj";

        /// <summary>
        /// Same shape as the kilojoule pattern with a different unit label. Nothing converts
        /// between units, so 350.4 gives "350 kcal" whatever unit the number was measured in.
        /// </summary>
        protected virtual string CaloriesFormattedTextInner { get; } = "{0:0} kcal";

        /// <summary>
        /// Two-value form of the calorie pattern: 350 and 420.6 give "350 - 421 kcal". As with the
        /// kilojoule range, both indexes need an argument, or string.Format throws FormatException.
        /// </summary>
        protected virtual string CaloriesRangeFormattedTextInner { get; } = "{0:0} - {1:0} kcal";

        /// <summary>
        /// The "$" is literal text outside the format item, and "0.00" forces exactly two decimals,
        /// so 3.5 gives "$3.50" and 12 gives "$12.00". The decimal separator follows the current
        /// culture, so under a culture that uses commas, 3.5 gives "$3,50".
        /// </summary>
        protected virtual string PriceFormattedTextInner { get; } = "${0:0.00}";

        /// <summary>
        /// Same digits as PriceFormattedTextInner without the leading sign, so 3.5 gives "3.50".
        /// The two are separate properties, and changing the decimal places in one does not carry
        /// over to the other.
        /// </summary>
        protected virtual string PriceFormattedWithoutCurrencyTextInner { get; } = "{0:0.00}";

        /// <summary>
        /// The "00" pattern pads to at least two digits without truncating: 7 gives "07", 12 gives
        /// "12" and 123 gives "123".
        /// </summary>
        protected virtual string QuantityFormattedTextInner { get; } = "{0:00}";

        /// <summary>
        /// "#,0" adds group separators and ".##" allows up to two decimals, dropping trailing
        /// zeros. Under en-US, 1234.5 gives "1,234.5", 1000 gives "1,000" and 0 gives "0", because
        /// the "0" before the point always keeps one integer digit.
        /// </summary>
        protected virtual string PointsFormattedTextInner { get; } = "{0:#,0.##}";

        protected virtual string AmpersandInner { get; } = "&";

        protected virtual string GenericErrorTextInner { get; } = "Something went wrong. Please contact the customer service";

        protected virtual string SessionExpiredErrorTextInner { get; } = "Session expired";

        protected virtual string OpenInGoogleMapsTextInner { get; } = "Open in Google Maps";

        protected virtual string OpenInMapsTextInner { get; } = "Open in Maps";

        protected virtual string CancelTextInner { get; } = "Cancel";

        protected virtual string ApplePayTextInner { get; } = "Apple Pay";

        protected virtual string GooglePayTextInner { get; } = "Google Pay";

        protected virtual string AccountChargeTextInner { get; } = "Add to tab";

        protected virtual string PayPalTextInner { get; } = "Pay Pal";

        protected virtual string BankTransferTextInner { get; } = "Bank Transfer";

        protected virtual string ProductAddedToasterTextInner { get; } = "Product added to bag";

        protected virtual string DiscountAddedToasterTextInner { get; } = "Discount added to bag";

        /// <summary>
        /// The leading space is part of the value, so text placed straight before it stays
        /// separated. {0} is printed with its default ToString, so "4242" gives " X-4242" and an
        /// integer 42 gives " X-42" without padding.
        /// </summary>
        protected virtual string CreditCardNumberDisplayStringFormatInner { get; } = " X-{0}";

        /// <summary>
        /// HyphenDividerTextInner and MinusTextInner hold the same character but are independent
        /// properties; overriding one leaves the other as "-".
        /// </summary>
        protected virtual string HyphenDividerTextInner { get; } = "-";

        protected virtual string MinusTextInner { get; } = "-";

        /// <summary>
        /// Bullet separator with a space on each side. PointDividerWithoutSpacesTextInner and
        /// OrderConfigPopupSelectPickUpTimeOrderForLaterDividerTextInner hold the same bullet
        /// without spaces, and each can be overridden on its own.
        /// </summary>
        protected virtual string PointDividerTextInner { get; } = " • ";

        protected virtual string PointDividerWithoutSpacesTextInner { get; } = "•";

        /// <summary>
        /// Wraps whatever single argument it receives in parentheses: 3 gives "(3)" and "Large"
        /// gives "(Large)".
        /// </summary>
        protected virtual string InBracketsTextFormatInner { get; } = "({0})";

        /// <summary>
        /// Two arguments by position: {0} is printed after "at" and {1} after "table", so "Store A"
        /// and 12 give "Dine in at Store A, table 12".
        /// </summary>
        protected virtual string DineInTableFormatInner { get; } = "Dine in at {0}, table {1}";

        protected virtual string PickUpFormatInner { get; } = "Pick up at {0}";

        /// <summary>
        /// Same text as CurrentlyPlacedOrderLocationLabelTextInner; the two are overridden
        /// separately, so rewording one leaves the other as it is.
        /// </summary>
        protected virtual string PickedUpFormatInner { get; } = "Picked up at {0}";

        /// <summary>
        /// In a regular string literal the \n escape is a line feed, so the result spans two lines:
        /// arguments "A" and "B" give "Delivery from A", then "to B" on the next line.
        /// </summary>
        protected virtual string DeliveryFromToFormatInner { get; } = "Delivery from {0}\nto {1}";

        protected virtual string DeliveryFromFormatInner { get; } = "Delivery from {0}";

        /// <summary>
        /// Both format items read argument 0, so a single DateTime supplies both halves. "dd MMM
        /// yy" prints the day, the abbreviated month name and a two-digit year. "h:mmtt" prints an
        /// unpadded 12-hour time with the AM/PM designator, so 14:07 gives "2:07PM" under en-US. In
        /// {0:h:mmtt} the first colon separates the index from the pattern; the second is the
        /// culture time separator.
        /// </summary>
        protected virtual string DateWithTimeTextInner { get; } = "{0:dd MMM yy} - {0:h:mmtt}";

        #region HomePageComponent

        /// <summary>
        /// The trailing space after the emoji belongs to the stored value itself.
        /// </summary>
        protected virtual string HomePageGuestWelcomeTextInner { get; } = "Food, glorious food 😍 ";

        /// <summary>
        /// One argument is inserted after the comma: an argument X gives "Welcome back, X 😍 ",
        /// trailing space included.
        /// </summary>
        protected virtual string HomePageMemberWelcomeTextInner { get; } = "Welcome back, {0} 😍 ";

        protected virtual string HomePageBrandsContainerTitleTextInner { get; } = "Brightfork Brands";

        protected virtual string HomePageBrandsContainerDescriptionTextInner { get; } = "Browse by brand or order from all";

        protected virtual string HomePageWhatsNewContainerTitleTextInner { get; } = "What's new";

        protected virtual string HomePageWhatsNewContainerButtonTextInner { get; } = "See all";

        protected virtual string HomePageOffersContainerTitleTextInner { get; } = "Offers";

        protected virtual string HomePageEmailResentTextInner { get; } = "Email successfully resent.";

        protected virtual string HomePageOpenCardTextInner { get; } = "Open card";

        protected virtual string HomePageOrderNowTextInner { get; } = "Order Now";

        protected virtual string NewBadgeControlTextInner { get; } = "NEW";

        #endregion HomePageComponent

        #region OpeningStatusIndicatorComponent

        /// <summary>
        /// {0} has no format specifier, so the argument's own ToString decides the text. A
        /// preformatted string such as "9:00PM" prints as given, while a DateTime prints in the
        /// culture's default date-and-time form.
        /// </summary>
        protected virtual string OpeningStatusIndicatorOpeningTextInner { get; } = "Open till {0}";

        protected virtual string OpeningStatusIndicatorClosingSoonTextInner { get; } = "Closing soon at {0}";

        /// <summary>
        /// Same single-item shape as the opening text; the argument follows "Closed until "
        /// directly.
        /// </summary>
        protected virtual string OpeningStatusIndicatorClosingTextInner { get; } = "Closed until {0}";

        protected virtual string OpeningStatusIndicatorOrderingNotAvailableTextInner { get; } = "Ordering not available at the moment";

        #endregion OpeningStatusIndicatorComponent

        #region CurrentlyPlacedOrderComponent

        /// <summary>
        /// The "#" is literal here, outside the braces, so it is not a digit placeholder: 1042
        /// gives "#1042".
        /// </summary>
        protected virtual string CurrentlyPlacedOrderOrderNumberFormattedTextInner { get; } = "#{0}";

        protected virtual string CurrentlyPlacedOrderCardHeaderTextInner { get; } = "RECEIVED YOUR ORDER";

        /// <summary>
        /// Identical to PickedUpFormatInner. A change to one needs a matching override of the other
        /// for both texts to stay the same.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderLocationLabelTextInner { get; } = "Picked up at {0}";

        /// <summary>
        /// Formats only the time part, as an unpadded 12-hour hour with the AM/PM designator: 9:05
        /// in the morning gives "Pickup for 9:05AM" under en-US. The date portion of the argument
        /// is not shown.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderPickupDateLabelTextInner { get; } = "Pickup for {0:h:mmtt}";

        /// <summary>
        /// Unlike the pickup time pattern, {0} has no format here, so the argument appears exactly
        /// as its ToString produces it.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderPickUpNextDaysTextInner { get; } = "Pickup on {0}";

        /// <summary>
        /// Same "h:mmtt" time pattern as the pickup label: 18:30 gives "Delivery at 6:30PM" under
        /// en-US.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderPickupDateDeliveryTextInner { get; } = "Delivery at {0:h:mmtt}";

        protected virtual string CurrentlyPlacedOrderDeliveryNextDaysTextInner { get; } = "Delivery on {0}";

        protected virtual string CurrentlyPlacedOrderDeliveryByTextInner { get; } = "Deliver by {0}";

        protected virtual string CurrentlyPlacedOrderCardOrderDetailsButtonTextInner { get; } = "Order details";

        protected virtual string CurrentlyPlacedOrderCardTrackDeliveryButtonTextInner { get; } = "Track Delivery";

        /// <summary>
        /// The "Table {0}" text also appears as CheckoutPopupDeliveryTableTextInner; each is
        /// overridden independently.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderTableTextFormatInner { get; } = "Table {0}";

        /// <summary>
        /// The trailing space is part of the value, so a fragment joined directly after it stays
        /// separated. CurrentlyPlacedOrderAtLocationTextInner likewise carries a space on each
        /// side.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderDeliverToTextInner { get; } = "Deliver to ";

        protected virtual string CurrentlyPlacedOrderAtLocationTextInner { get; } = " at ";

        protected virtual string CurrentlyPlacedOrderDeliveryAddressFormatInner { get; } = "to {0}";

        protected virtual string CurrentlyPlacedOrderCardArrivalButtonTextInner { get; } = "I've arrived!";

        #endregion CurrentlyPlacedOrderComponent

        #region LastOrderComponent

        protected virtual string LastOrderCardComponentTitleTextInner { get; } = "LAST ORDER";

        protected virtual string LastOrderCardComponentLinkTextInner { get; } = "View order";

        protected virtual string LastOrderCardComponentButtonTextInner { get; } = "Order it again";

        /// <summary>
        /// The verbatim @ prefix keeps each backslash for the formatter; in a regular literal "\/"
        /// is not a valid escape and would not build. Inside the pattern "\/" prints a literal
        /// slash, while a bare "/" would become the culture's date separator. So this always yields
        /// day/month/year with slashes: day 5 of month 3 gives "05/03/" followed by the four-digit
        /// year.
        /// </summary>
        protected virtual string LastOrderCardComponentOrderDateTextFormatInner { get; } = @"{0:dd\/MM\/yyyy}";

        /// <summary>
        /// {0} has no format, so numbers print with their default ToString: 1500 gives "1500 pts"
        /// with no group separator, whereas PointsFormattedTextInner would give "1,500".
        /// </summary>
        protected virtual string LastOrderCardComponentPointsStringFormatInner { get; } = "{0} pts";

        #endregion LastOrderComponent

        #region ValidationPendingComponent

        protected virtual string ValidationPendingComponentTitleLabelTextInner { get; } = "Email validation pending!";

        /// <summary>
        /// {0} opens the sentence and the fixed text follows after a space, so an email string X
        /// gives "X has been sent confirmation email. ..." with the rest unchanged.
        /// </summary>
        protected virtual string ValidationPendingComponentUserEmailLabelTextInner { get; } = "{0} has been sent confirmation email. Once you have verified your email your registration will be complete.";

        protected virtual string ValidationPendingComponentSupportLabelTextInner { get; } = "Having trouble?";

        protected virtual string ValidationPendingComponentFirstLabelTextInner { get; } = "Didn't get the email?";

        protected virtual string ValidationPendingComponentResendButtonTextInner { get; } = "Resend email";

        protected virtual string ValidationPendingComponentMiddleLabelTextInner { get; } = "or";

        protected virtual string ValidationPendingComponentChangeButtonTextInner { get; } = "change email.";

        protected virtual string ValidationPendingComponentSupportButtonTextInner { get; } = "Contact support.";

        #endregion ValidationPendingComponent

        #region LogInPageComponent

        protected virtual string LogInWithAppleLabelTextInner { get; } = "Log in with Apple";

        protected virtual string LogInWithFacebookLabelTextInner { get; } = "Log in with Facebook";

        protected virtual string LogInWithMobileNumberLabelTextInner { get; } = "Log in with mobile number";

        //SignUp

        protected virtual string SignUpWithAppleLabelTextInner { get; } = "Sign up with Apple";

        protected virtual string SignUpWithFacebookLabelTextInner { get; } = "Sign up with Facebook";

        protected virtual string SignUpWithMobileNumberLabelTextInner { get; } = "Sign up with mobile number";

        protected virtual string LogInPageValidatingDetailsTextInner { get; } = "Validating your details...";

        protected virtual string LogInPageDisclaimerLabelTextInner { get; } = "By logging in, I agree to the applications";

        protected virtual string TermsAndConditionsLabelTextInner { get; } = "Terms & Conditions";

        protected virtual string PrivacyStatementLabelTextInner { get; } = "Privacy Statement";

        //Login stuff

        protected virtual string LogInLabelTextInner { get; } = "Log In";

        /// <summary>
        /// MobileNumberPlaceholderEntryTextInner and
        /// ObligatoryMobileNumberPlaceholderEntryTextInner carry the same text but are separate
        /// overridable entries. The same pairing recurs for the password, first name, last name and
        /// email placeholders.
        /// </summary>
        protected virtual string MobileNumberPlaceholderEntryTextInner { get; } = "Mobile Number";

        protected virtual string ObligatoryMobileNumberPlaceholderEntryTextInner { get; } = "Mobile Number";

        protected virtual string NotCompleteMobileNumberValidationErrorTextInner { get; } = "Enter a valid mobile number";

        /// <summary>
        /// Same sentence as SignUpMobileNumberExistErrorTextInner. Each property is overridden
        /// separately, so editing one wording leaves the other unchanged.
        /// </summary>
        protected virtual string MemberExistMobileNumberValidationErrorTextInner { get; } = "Looks like that mobile number is already linked to an account. Try logging in or sign up using a different one.";

        protected virtual string LogInMobileNumberNotFoundErrorTextInner { get; } = "Hmmm, we couldn't find that phone number.";

        protected virtual string PasswordPlaceholderEntryTextInner { get; } = "Password";

        protected virtual string ObligatoryPasswordPlaceholderEntryTextInner { get; } = "Password";

        protected virtual string PasswordIncorrectErrorTextInner { get; } = "Incorrect password. Please try again";

        protected virtual string ForgotPasswordButtonTextInner { get; } = "Forgot password?";

        protected virtual string LogInButtonTextInner { get; } = "Log In";

        #endregion LogInPageComponent

        #region SignUpPageComponent

        /// <summary>
        /// Uses a typographic apostrophe (’) rather than ASCII ('), as do several other entries.
        /// Any text comparison or search against these values must use the same character.
        /// </summary>
        protected virtual string ReceivePromoHeaderLabelTextInner { get; } = "Yes, I’d like to stay in the loop with the news";

        protected virtual string ReceivePromoDescriptionLabelTextInner { get; } = "Find out first when new deals arrive and items hit our menu.";

        /// <summary>
        /// The asterisk is plain text. Composite formatting only reacts to braces, so it passes
        /// through string.Format unchanged.
        /// </summary>
        protected virtual string TermsOfUseHeaderLabelTextInner { get; } = "I accept the Terms of Use*";

        protected virtual string TermsOfUseDescriptionLabelTextInner { get; } = "By joining, I agree to the applications Terms of Use and Privacy Policy.";

        //SignUpPageComponent

        protected virtual string LogInTabTextInner { get; } = "Log In";

        protected virtual string SignUpTabTextInner { get; } = "Sign Up";

        protected virtual string SignUpDescriptionLabelTextInner { get; } = "Create your own preferences, dietary requirements, earn rewards and get specific menus tailored to you.";

        protected virtual string DetailsSectionLabelTextInner { get; } = "Details";

        protected virtual string SecuritySectionLabelTextInner { get; } = "Security";

        protected virtual string PreferencesAndTermsSectionLabelTextInner { get; } = "Preferences & terms";

        protected virtual string CreateAccountButtonTextInner { get; } = "Create account";

        protected virtual string FirstNameEntryPlaceholderTextInner { get; } = "First name";

        protected virtual string ObligatoryFirstNameEntryPlaceholderTextInner { get; } = "First name";

        protected virtual string LastNameEntryPlaceholderTextInner { get; } = "Last name";

        protected virtual string ObligatoryLastNameEntryPlaceholderTextInner { get; } = "Last name";

        protected virtual string SignUpMobileNumberVerifyButtonTextInner { get; } = "Verify";

        protected virtual string BirthdayPickerPlaceholderTextInner { get; } = "Birthday";

        /// <summary>
        /// BirthdayPickerPlaceholderTextInner and this optional variant differ only by the appended
        /// "(optional)". This class holds both and does not choose between them.
        /// </summary>
        protected virtual string BirthdayPickerPlaceholderOptionalTextInner { get; } = "Birthday (optional)";

        protected virtual string BirthdayPickerHintTextInner { get; } = "To earn birthday rewards";

        protected virtual string SignUpMobileNumberNotValidErrorTextInner { get; } = "Looks like the mobile number you’ve entered is invalid. Please try again.";

        protected virtual string SignUpMobileNumberExistErrorTextInner { get; } = "Looks like that mobile number is already linked to an account. Try logging in or sign up using a different one.";

        protected virtual string SignUpVerificationCodeErrorTextInner { get; } = "Looks like the code you’ve entered is invalid. Please try again.";

        protected virtual string EmailEntryPlaceholderTextInner { get; } = "Email";

        protected virtual string ObligatoryEmailEntryPlaceholderTextInner { get; } = "Email";

        /// <summary>
        /// This sentence is repeated word for word in ForgotPasswordPopupValidationErrorTextInner,
        /// ChangeEmailPopupEmailNotValidErrorTextInner,
        /// AccountChargeForgotPinValidationErrorTextInner, ContactUsEmailValidationErrorTextInner
        /// and GuestDataComponentInvalidEmailErrorTextInner. Each is a separate property, so
        /// rewording the message in one place does not change the others.
        /// </summary>
        protected virtual string SignUpEmailNotValidErrorTextInner { get; } = "The email address is incorrect.";

        /// <summary>
        /// Also appears word for word as ChangeEmailPopupEmailExistErrorTextInner, again as an
        /// independent property.
        /// </summary>
        protected virtual string SignUpEmailExistErrorTextInner { get; } = "Looks like that email address is already in use. Change the email address to continue.";

        protected virtual string ProgramTermsLinkButtonTextInner { get; } = "Program Terms";

        protected virtual string ApplicationTermsLinkButtonTextInner { get; } = "Application Terms";

        protected virtual string BirthdayPickerClearButtonTextInner { get; } = "clear";

        protected virtual string MandatoryFieldErrorTextInner { get; } = "This field is mandatory";

        /// <summary>
        /// {0} sits mid-sentence and takes any value: 18 gives "You must be 18 or older to sign
        /// up.". The age itself is not fixed in this text.
        /// </summary>
        protected virtual string BirthdayPickerAgeRequirementNotMetTextInner { get; } = "You must be {0} or older to sign up.";

        protected virtual string MobileNumberEntryCodePickerPrefixTextInner { get; } = "+";

        protected virtual string MobileNumberValidHintTextInner { get; } = "We just need to verify your number. Hit verify and we will send you a text.";

        protected virtual string VerificationCodeEntryButtonTextTextInner { get; } = "Resend";

        protected virtual string VerificationCodeHintTextTextInner { get; } = "Didn't receive a code?  Hit resend and we will send a new one. Otherwise check your mobile number.";

        protected virtual string VerificationCodeEntryPlaceholderTextInner { get; } = "Verification code";

        protected virtual string PasswordValidTextInner { get; } = "Password meets criteria";

        #endregion SignUpPageComponent

        #region LocationsPageComponent

        protected virtual string OrderHereButtonTextInner { get; } = "Order here";

        /// <summary>
        /// The "0.0" pattern keeps exactly one decimal: 2.34 gives "2.3 km away" and 12 gives "12.0
        /// km away". The unit is literal, so the value is printed as given with no distance
        /// conversion. CheckoutPopupDistanceLabelTextInner repeats this exact pattern.
        /// </summary>
        protected virtual string DistanceFromLocationTextInner { get; } = "{0:0.0} km away";

        protected virtual string LocationTileLocationDetailsTextInner { get; } = "View details";

        /// <summary>
        /// Three ASCII periods, not the single ellipsis character.
        /// </summary>
        protected virtual string LocationTileEllipsisTextInner { get; } = "...";

        protected virtual string OnboardingInitialViewButtonTextInner { get; } = "Continue";

        protected virtual string OnboardingStepsViewButtonSkipTextInner { get; } = "Skip";

        protected virtual string OnboardingStepsViewButtonDoneTextInner { get; } = "Done";

        protected virtual string MapComponentSearchButtonTextInner { get; } = "Search this area";

        protected virtual string LocationServicesDisabledTextInner { get; } = "Enable your device location services in settings easily locate locations near you!";

        protected virtual string EnableLocationServicesButtonTextInner { get; } = "Enable location services";

        protected virtual string NoLocationsFoundTextInner { get; } = "We can’t find any nearby locations. Try searching a different city or suburb or removing filters.";

        protected virtual string NoFavouriteStoresTextInner { get; } = "You have not set a favourite store. Choose a favourite and it will be available here.";

        protected virtual string SignUpOrLogInButtonTextInner { get; } = "Log in or sign up";

        protected virtual string UserNotLoggedInReasonTextInner { get; } = "This is member only functionality, log in or sign up to set or view your favourite location";

        protected virtual string SelectLocationAsFavouriteLabelTextInner { get; } = "Set as favourite store";

        /// <summary>
        /// A bare custom DateTime pattern with no braces, suited to DateTime.ToString(format);
        /// string.Format would return it unchanged. "hh" pads the 12-hour hour to two digits, so
        /// 9:05 in the morning gives "09:05AM" under en-US. OpeningHoursComponentTimeFormatInner
        /// uses the unpadded "h" instead.
        /// </summary>
        protected virtual string OpeningHoursDateFormatInner { get; } = "hh:mmtt";

        protected virtual string DirectionsTextInner { get; } = "DIRECTIONS";

        protected virtual string CallTextInner { get; } = "CALL";

        protected virtual string ContactTextInner { get; } = "CONTACT";

        protected virtual string OpeningHoursComponentViewDetailsTextInner { get; } = "View details";

        #endregion LocationsPageComponent

        #region RegistrationSuccessfulPopup

        protected virtual string RegistrationSuccessfulPopupHeaderLabelTextInner { get; } = "Registration successful!";

        protected virtual string RegistrationSuccessfulPopupUserEmailLabelTextInner { get; } = "We have sent you a confirmation email. Once you have verified your email your registration will be complete.";

        protected virtual string RegistrationSuccessfulPopupSupportLabelTextInner { get; } = "Having trouble?";

        protected virtual string RegistrationSuccessfulPopupFirstLabelTextInner { get; } = "Didn't get the email?";

        protected virtual string RegistrationSuccessfulPopupResendButtonTextInner { get; } = "Resend email";

        protected virtual string RegistrationSuccessfulPopupMiddleLabelTextInner { get; } = "or";

        protected virtual string RegistrationSuccessfulPopupChangeButtonTextInner { get; } = "change email.";

        protected virtual string RegistrationSuccessfulPopupSupportButtonTextInner { get; } = "Contact support.";

        #endregion RegistrationSuccessfulPopup

        #region EmailSentPopup

        protected virtual string EmailSentPopupHeaderLabelTextInner { get; } = "Reset password email sent!";

        /// <summary>
        /// {0} comes first and is followed by " has been sent an email"; the instruction text after
        /// it is fixed.
        /// </summary>
        protected virtual string EmailSentPopupUserEmailLabelTextInner { get; } = "{0} has been sent an email to reset your password. Once you have reset your password, log back into the app.";

        protected virtual string EmailSentPopupSupportLabelTextInner { get; } = "Having trouble?";

        protected virtual string EmailSentPopupFirstLabelTextInner { get; } = "Didn't get the email?";

        protected virtual string EmailSentPopupResendButtonTextInner { get; } = "Resend email.";

        protected virtual string EmailSentPopupSupportButtonTextInner { get; } = "Contact support.";

        #endregion EmailSentPopup

        #region ForgotPasswordPopup

        protected virtual string ForgotPasswordPopupLabelTitleTextInner { get; } = "Forgot password";

        protected virtual string ForgotPasswordPopupDescriptionLabelTextInner { get; } = "We need your email to send you the instructions to reset your password.";

        protected virtual string ForgotPasswordPopupEmailPlaceholderTextInner { get; } = "Email";

        protected virtual string ForgotPasswordPopupBackToLoginButtonTextInner { get; } = "Back to log in";

        protected virtual string ForgotPasswordPopupResetPasswordButtonTextInner { get; } = "Reset password";

        protected virtual string ForgotPasswordPopupValidationErrorTextInner { get; } = "The email address is incorrect.";

        #endregion ForgotPasswordPopup

        #region FindAStorePageComponent

        protected virtual string StoreHeaderTitleTextInner { get; } = "Find a store";

        protected virtual string StoreHeaderSearchBarPlaceholderTextInner { get; } = "Suburb, postcode or city";

        protected virtual string StoreHeaderOpenNowButtonTextInner { get; } = "Open now";

        protected virtual string StoreHeaderBrandButtonTextInner { get; } = "Brand";

        protected virtual string StoreHeaderMobileOrderButtonTextInner { get; } = "Mobile order";

        protected virtual string StoreHeaderFutureOrderingButtonTextInner { get; } = "Future ordering";

        #endregion FindAStorePageComponent

        #region ProfilePageComponent

        protected virtual string ProfilePageMyDetailsCardTextInner { get; } = "My details";

        protected virtual string ProfilePageMyAddressesCardTextInner { get; } = "My Addresses";

        protected virtual string ProfilePageMyCardsCardTextInner { get; } = "My cards";

        protected virtual string ProfilePageMyPermissionsListElementTextInner { get; } = "My Permissions";

        protected virtual string ProfilePageNutritionalListElementTextInner { get; } = "Nutritional information";

        protected virtual string ProfilePageHelpListElementTextInner { get; } = "Help & Support";

        protected virtual string ProfilePageLegalListElementTextInner { get; } = "Legal";

        protected virtual string ProfilePageEditPasswordListElementTextInner { get; } = "Reset Password";

        protected virtual string ProfilePageLogOutListElementTextInner { get; } = "Log out";

        protected virtual string ProfilePageDeleteAccountListElementTextInner { get; } = "Delete account";

        protected virtual string StoreLocationsElementTextInner { get; } = "Store Locations";

        protected virtual string ProfileNotLoggedInComponentDescriptionLabelTextInner { get; } = "Log in or if you aren’t a member already, sign up to earn points and unlock rewards, receive exclusive deals, create your own preferences and more!";

        protected virtual string ProfileNotLoggedInComponentButtonTextInner { get; } = "Log in or sign up";

        #endregion ProfilePageComponent

        #region ConfirmationPopups

        /// <summary>
        /// Entries in this region come in sets of four per dialog (title, description, accept and
        /// decline), tied together by a shared name prefix. The accept and decline texts are only
        /// labels and carry no behaviour here.
        /// </summary>
        protected virtual string ItemUnavailableTitleTextInner { get; } = "Item unavailable";

        protected virtual string ItemUnavailableDescriptionTextInner { get; } = "Some items are not available at this store.";

        protected virtual string ItemUnavailableAcceptTextInner { get; } = "Change store";

        protected virtual string ItemUnavailableDeclineTextInner { get; } = "Continue";

        protected virtual string TurnOnNotificationsTitleTextInner { get; } = "Turn on notifications";

        protected virtual string TurnOnNotificationsDescriptionTextInner { get; } = "Place holder text about notifications. Never miss out on deals and offers etc etc";

        protected virtual string TurnOnNotificationsAcceptTextInner { get; } = "Not now";

        protected virtual string TurnOnNotificationsDeclineTextInner { get; } = "Turn on";

        protected virtual string StoreClosedTitleTextInner { get; } = "Store closed";

        protected virtual string StoreClosedDescriptionTextInner { get; } = "We are sorry the store you are ordering from is currently closed.";

        protected virtual string StoreClosedAcceptTextInner { get; } = "Change store";

        protected virtual string StoreClosedDeclineTextInner { get; } = "Try again";

        protected virtual string RemovePaymentMethodTitleTextInner { get; } = "Remove payment method?";

        protected virtual string RemovePaymentMethodDescriptionTextInner { get; } = "Are you sure you want to delete this payment method?";

        protected virtual string RemovePaymentMethodAcceptTextInner { get; } = "Delete card";

        protected virtual string RemovePaymentMethodDeclineTextInner { get; } = "Cancel";

        protected virtual string LogOutTitleTextInner { get; } = "Log out";

        protected virtual string LogOutDescriptionTextInner { get; } = "Are you sure you want to log out of your account?";

        protected virtual string LogOutAcceptTextInner { get; } = "Log out";

        protected virtual string LogOutDeclineTextInner { get; } = "Cancel";

        #endregion ConfirmationPopups

        #region PastOrderComponent

        protected virtual string PastOrderCardComponentTitleTextInner { get; } = "PAST ORDER";

        protected virtual string PastOrderCardComponentLinkTextInner { get; } = "View order";

        protected virtual string PastOrderCardComponentButtonTextInner { get; } = "Order it again";

        /// <summary>
        /// Same escaped-slash pattern as LastOrderCardComponentOrderDateTextFormatInner. It prints
        /// day/month/four-digit year with literal slashes whatever the culture's date separator is.
        /// </summary>
        protected virtual string PastOrderCardComponentOrderDateTextFormatInner { get; } = @"{0:dd\/MM\/yyyy}";

        /// <summary>
        /// Plural form with a count item: 3 gives "3 items". The singular below is fixed text with
        /// no item, so formatting it with any count still yields "1 item". Choosing the right form
        /// for a count is not done here.
        /// </summary>
        protected virtual string PastOrderCardComponentItemsLabelTextInner { get; } = "{0} items";

        protected virtual string PastOrderCardComponentItemLabelTextInner { get; } = "1 item";

        protected virtual string PastOrderCardComponentOrderLabelTextInner { get; } = "#{0}";

        protected virtual string PastOrderCardComponentPointsStringFormatInner { get; } = "{0} pts";

        #endregion PastOrderComponent

        #region MyDetailsComponent

        protected virtual string UpdateDetailsButtonTextInner { get; } = "Update details";

        protected virtual string UpdateDetailsSuccessfulTextInner { get; } = "Details successfully updated";

        #endregion MyDetailsComponent

        #region PastOrdersPopup

        protected virtual string PastOrdersPopupNoOrdersTitleLabelTextInner { get; } = "You have no past orders!";

        protected virtual string PastOrdersPopupNoOrdersDescriptionLabelTextInner { get; } = "Once you placed and picked up orders they will display here.";

        protected virtual string PastOrdersPopupNoOrdersButtonTextInner { get; } = "Start an order";

        protected virtual string PastOrdersPopupTitleLabelTextInner { get; } = "Past orders";

        #endregion PastOrdersPopup

        #region PastOrderPopup

        protected virtual string PastOrderPopupOrderDetailsReorderButtonTextInner { get; } = "Order it again";

        protected virtual string PastOrderPopupOrderDetailsEmailReceiptButtonTextInner { get; } = "Email receipt";

        /// <summary>
        /// A literal "#" followed by the order number: 57 gives "PICK UP ORDER #57". The dine-in
        /// variant below has the same shape.
        /// </summary>
        protected virtual string PastOrderPopupOrderDetailsOrderNumberPickUpLabelTextInner { get; } = "PICK UP ORDER #{0}";

        protected virtual string PastOrderPopupOrderDetailsPickUpAtTextInner { get; } = "Pick up at {0}";

        protected virtual string PastOrderPopupOrderDetailsOrderNumberDineInLabelTextInner { get; } = "DINE IN ORDER #{0}";

        /// <summary>
        /// Escaped slashes inside a longer sentence. The verbatim prefix keeps "\/" for the
        /// formatter, which prints the slashes as written, so the date reads day/month/four-digit
        /// year after "Picked up - ".
        /// </summary>
        protected virtual string PastOrderPopupOrderDetailsPickedUpDateTextInner { get; } = @"Picked up - {0:dd\/MM\/yyyy}";

        protected virtual string PastOrderReceiptSentTextInner { get; } = "Receipt has been sent.";

        protected virtual string PastOrderOrderDateFormatTextInner { get; } = @"{0:dd\/MM\/yyyy}";

        #endregion PastOrderPopup

        #region MyPermissionSectionComponent

        protected virtual string MyPermissionSectionTitleTextInner { get; } = "My permissions";

        protected virtual string MyPermissionMarketingOptInTextInner { get; } = "Marketing opt in";

        #endregion MyPermissionSectionComponent

        #region NutritionSectionComponent

        protected virtual string NutritionalInformationSectionTitleTextInner { get; } = "Nutritional information";

        protected virtual string NutritionalInformationButtonTextInner { get; } = "Update nutritional information";

        protected virtual string NutritionalInformationSuccessfullyUpdatedTextInner { get; } = "Nutritional Information Successfully Updated";

        #endregion NutritionSectionComponent

        #region ResetPasswordSectionComponent

        protected virtual string ResetPasswordSectionTitleTextInner { get; } = "Reset password";

        protected virtual string ResetPasswordCurrentPasswordEntryPlaceholderTextInner { get; } = "Current password";

        protected virtual string ResetPasswordNewPasswordEntryPlaceholderTextInner { get; } = "New password";

        protected virtual string ResetPasswordButtonTextInner { get; } = "Reset password";

        protected virtual string ResetPasswordSuccessfulToasterTextInner { get; } = "Password successfully updated.";

        protected virtual string ResetPasswordFailedToasterTextInner { get; } = "Password was not successfully updated.";

        protected virtual string ResetPasswordCurrentPasswordValidationErrorTextInner { get; } = "Given password does not match current password.";

        #endregion ResetPasswordSectionComponent

        #region OrderFeedbackPopupComponent

        /// <summary>
        /// The \n splits the title into two lines at the question mark.
        /// </summary>
        protected virtual string OrderFeedbackTitleTextInner { get; } = "How was your last order?\nLet us know, we love feedback";

        /// <summary>
        /// Five rating labels, first through fifth, worded from lowest to highest. Nothing in this
        /// class maps them to numeric scores beyond their names.
        /// </summary>
        protected virtual string OrderFeedbackFirstRateTextInner { get; } = "Poor";

        protected virtual string OrderFeedbackSecondRateTextInner { get; } = "Fair";

        protected virtual string OrderFeedbackThirdRateTextInner { get; } = "Good";

        protected virtual string OrderFeedbackFourthRateTextInner { get; } = "Very good";

        protected virtual string OrderFeedbackFifthRateTextInner { get; } = "Excellent";

        protected virtual string OrderFeedbackReasonSectionTextInner { get; } = "What can we do better?";

        protected virtual string OrderFeedbackButtonTextInner { get; } = "Submit feedback";

        /// <summary>
        /// Appends " (Required)" after the argument: "Comments" gives "Comments (Required)".
        /// </summary>
        protected virtual string OrderFeedbackRequiredAnswerStringFormatInner { get; } = "{0} (Required)";

        #endregion OrderFeedbackPopupComponent

        #region PromotionPopup

        protected virtual string PromotionPopupButtonOrderTextInner { get; } = "Order now";

        protected virtual string PromotionPopupButtonLearnTextInner { get; } = "Learn more";

        #endregion PromotionPopup

        #region PromotionTilePopup

        protected virtual string PromotionTileViewDetailsButtonInner { get; } = "View details";

        #endregion PromotionTilePopup

        #region DeleteAccountPopup

        protected virtual string DeleteAccountPopupAccountDeletedTitleLabelTextInner { get; } = "Account deleted";

        protected virtual string DeleteAccountPopupAccountDeletedDescriptionLabelTextInner { get; } = "We will miss you!";

        protected virtual string DeleteAccountPopupTitleLabelTextInner { get; } = "Delete account";

        protected virtual string DeleteAccountPopupDescriptionLabelTextInner { get; } = "Are you sure you want to delete your account? We will be sad to see you go.";

        protected virtual string DeleteAccountPopupDeleteButtonTextInner { get; } = "Delete account";

        protected virtual string DeleteAccountPopupCancelButtonTextInner { get; } = "Cancel";

        protected virtual string DeleteAccountErrorToasterTextInner { get; } = "Account was not successfully deleted.";

        #endregion DeleteAccountPopup

        #region OrderConfigPopup

        protected virtual string OrderConfigPopupSelectPickUpTimeHeadingTextInner { get; } = "When do you want your order?";

        protected virtual string OrderConfigPopupSelectPickUpTimeAsapButtonTextInner { get; } = "ASAP";

        protected virtual string OrderConfigPopupSelectPickUpTimeOrderForLaterButtonTextInner { get; } = "Schedule for later";

        /// <summary>
        /// Bullet without spaces, the same character as PointDividerWithoutSpacesTextInner but
        /// overridden separately.
        /// </summary>
        protected virtual string OrderConfigPopupSelectPickUpTimeOrderForLaterDividerTextInner { get; } = "•";

        /// <summary>
        /// A composite item with a date pattern: "ddd" is the abbreviated day name, "dd" the
        /// zero-padded day, "MMM" the abbreviated month name, and "hh:mm" a zero-padded 12-hour
        /// time. Day and month names come from the current culture.
        /// </summary>
        protected virtual string OrderConfigPopupSelectPickUpTimeOrderForLaterDateFormatTextInner { get; } = "{0:ddd dd MMM hh:mm}";

        protected virtual string OrderConfigPopupOrderTypeSelectionNoStoresHeadingTextInner { get; } = "All stores are closed at the moment";

        protected virtual string OrderConfigPopupOrderTypeSelectionNoStoresDescriptionTextInner { get; } = "Please try again later";

        /// <summary>
        /// Same heading text as OrderConfigPopupOrderTypeSelectionNoStoresHeadingTextInner, but a
        /// separate property, so overriding one heading leaves the other as is.
        /// </summary>
        protected virtual string OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableHeadingTextInner { get; } = "All stores are closed at the moment";

        protected virtual string OrderConfigPopupOrderTypeSelectionNoStoresFutureOrderingAvailableButtonTextInner { get; } = "Schedule for later";

        protected virtual string OrderConfigPopupOrderTypeSelectionNoStoresPleasSeeStoresTextInner { get; } = "See stores";

        /// <summary>
        /// The \n breaks the heading after "get", giving two lines.
        /// </summary>
        protected virtual string OrderConfigPopupOrderTypeSelectionHeadingTextInner { get; } = "How do you want to get\nyour order?";

        protected virtual string OrderConfigPopupOrderTypeSelectionButtonTextInner { get; } = "Continue";

        protected virtual string OrderConfigPopupSelectLocationButtonTextInner { get; } = "Confirm store";

        protected virtual string OrderConfigPopupDeliveryConfigButtonTextInner { get; } = "Confirm address";

        protected virtual string OrderConfigPopupOrderTimeSelectionButtonTextInner { get; } = "Start order";

        protected virtual string OrderConfigPopupStartOrderButtonTextInner { get; } = "Confirm location";

        protected virtual string OrderConfigPopupChangeStoreButtonTextInner { get; } = "Change store";

        /// <summary>
        /// Bare DateTime pattern without braces. The spaces around ":" are literal, and ":" itself
        /// is the culture time separator. "d" is the unpadded day and "tt" the full designator, so
        /// 9:05 in the morning ends "09 : 05 AM" under en-US.
        /// </summary>
        protected virtual string OrderConfigPopupDateTimeFormatInner { get; } = "ddd MMM d hh : mm tt";

        /// <summary>
        /// Bare date pattern in which "/" is the culture's date separator rather than a literal
        /// slash. Under en-US it prints month/day/year, but a culture whose separator is "." prints
        /// dots instead. The escaped \/ patterns elsewhere always print slashes.
        /// </summary>
        protected virtual string OrderConfigPopupPickerDateFormatInner { get; } = "MM/dd/yyyy";

        /// <summary>
        /// Time-only companion to the picker date pattern, spaced like
        /// OrderConfigPopupDateTimeFormatInner, so 14:30 gives "02 : 30 PM" under en-US.
        /// </summary>
        protected virtual string OrderConfigPopupPickerTimeFormatInner { get; } = "hh : mm tt";

        protected virtual string OrderConfigPopupLocationDisabledDescriptionTextInner { get; } = "Select a store to start your order";

        protected virtual string OrderConfigPopupLocationDisabledSelectStoreTextInner { get; } = "Select store";

        protected virtual string OrderConfigPopupEnableServicesTextInner { get; } = "Enable location services";

        #endregion OrderConfigPopup

        #region 

        protected virtual string AddCardButtonTextInner { get; } = "Add card";

        //AddNewCardPopup

        protected virtual string AddNewCardHeaderLabelTextInner { get; } = "Add new card";

        //MyCardsPage

        protected virtual string MyCardsHeaderLabelTextInner { get; } = "My cards";

        #endregion

        #region MyCardsPage

        protected virtual string MyCardsNewCardAddedSuccessfullyTextInner { get; } = "Card added successfully.";

        protected virtual string MyCardsCardDeletedSuccessfullyTextInner { get; } = "Card deleted.";

        #endregion MyCardsPage

        #region AddCreditCardComponent

        protected virtual string AddCreditCardComponentCardNumberPlaceholderTextInner { get; } = "Card number";

        protected virtual string AddCreditCardComponentInvalidCardNumberErrorTextTextInner { get; } = "The card number is incorrect";

        protected virtual string AddCreditCardComponentExpiryDateErrorTextInner { get; } = "Invalid Expiry Date";

        /// <summary>
        /// Plain text: with no braces, "MM/YY" is shown literally and is not a date pattern.
        /// </summary>
        protected virtual string AddCreditCardComponentExpiryDatePlaceholderTextInner { get; } = "Expiry MM/YY";

        protected virtual string AddCreditCardComponentCvvPlaceholderTextInner { get; } = "CVV";

        protected virtual string AddCreditCardComponentStreetAddressPlaceholderTextInner { get; } = "Street address";

        protected virtual string AddCreditCardComponentHouseNrPlaceholderTextInner { get; } = "House number";

        protected virtual string AddCreditCardComponentCityPlaceholderTextInner { get; } = "City (suburb)";

        protected virtual string AddCreditCardComponentPostcodePlaceholderTextInner { get; } = "Postcode";

        protected virtual string AddCreditCardComponentStatePlaceholderTextInner { get; } = "State";

        protected virtual string AddCreditCardComponentProvincePlaceholderTextInner { get; } = "Province";

        protected virtual string AddCreditCardComponentCountryPlaceholderTextInner { get; } = "Country";

        /// <summary>
        /// Worded differently from MandatoryFieldErrorTextInner; the two are independent
        /// properties.
        /// </summary>
        protected virtual string AddCreditCardComponentRequiredErrorTextInner { get; } = "This field is required";

        #endregion AddCreditCardComponent

        #region ConfirmCvvPopup

        protected virtual string ConfirmCvvPopupCvvPlaceholderTextInner { get; } = "CVV";

        protected virtual string ConfirmCvvPopupHeaderTextInner { get; } = "Enter CVV Security Code";

        /// <summary>
        /// {0} comes at the end of the sentence with no format: "4242" gives "... card ending in
        /// 4242".
        /// </summary>
        protected virtual string ConfirmCvvPopupDescriptionTextInner { get; } = "For security, please enter the CVV code for card ending in {0}";

        protected virtual string PayButtonTextInner { get; } = "Pay";

        #endregion ConfirmCvvPopup

        #region OrderMasterPageComponent

        protected virtual string OrderMasterPageHeaderTitleTextInner { get; } = "Order";

        protected virtual string OrderMasterPageHeaderPickUpAtTextInner { get; } = "Pick up at:";

        protected virtual string OrderMasterPageHeaderTableOrderTextInner { get; } = "Deliver to:";

        protected virtual string OrderMasterPageHeaderTableStringFormatInner { get; } = "table {0}";

        /// <summary>
        /// Takes two values in order: 5 and 12 give "Row 5, Seat 12".
        /// CheckoutPopupDeliveryRowSeatTextInner holds the same pattern.
        /// </summary>
        protected virtual string OrderMasterPageHeaderSeatStringFormatInner { get; } = "Row {0}, Seat {1}";

        /// <summary>
        /// The leading space before "Type" is part of the value.
        /// </summary>
        protected virtual string OrderPageHeaderSearchPlaceholderTextInner { get; } = " Type here to find an item";

        #endregion OrderMasterPageComponent

        #region OrderPageComponent

        protected virtual string OrderPageRecommendedProductsButtonTextInner { get; } = "more";

        protected virtual string OrderPageMenuItemsNotFoundTextInner { get; } = "There are no matching results";

        protected virtual string OnlineMenuEmptyTextInner { get; } = "Oops! Please start the order to continue";

        protected virtual string OnlineMenuEmptySelectLocationButtonTextInner { get; } = "Start order";

        protected virtual string OrderPageFavoritesTitleLabelTextInner { get; } = "Your favorites";

        protected virtual string OrderPageFavoritesDescriptionLabelTextInner { get; } = "Easily reorder your favourite items here";

        protected virtual string OrderPageMenuItemUnavailableTextInner { get; } = "Sold out";

        #endregion OrderPageComponent

        #region CheckoutPopup

        protected virtual string CheckoutPopupTitleLabelTextInner { get; } = "Checkout order";

        /// <summary>
        /// Short fragment: a store name X gives "at X".
        /// </summary>
        protected virtual string CheckoutPopupStoreLabelTextInner { get; } = "at {0}";

        /// <summary>
        /// Prints the argument before the fixed uppercase word and keeps the argument's own casing,
        /// so "Pickup" gives "Pickup ORDER" unless it is upper-cased first.
        /// </summary>
        protected virtual string CheckoutPopupOrderTypeLabelTextInner { get; } = "{0} ORDER";

        protected virtual string CheckoutPopupDeliveryLabelTextInner { get; } = "DELIVERY ORDER";

        protected virtual string CheckoutPopupDeliveryDescriptionLabelTextInner { get; } = "Delivery";

        protected virtual string CheckoutPopupDeliverToDescriptionLabelTextInner { get; } = "Deliver to";

        protected virtual string CheckoutPopupDineInDescriptionTextInner { get; } = "Dine in";

        protected virtual string CheckoutPopupChangeTextInner { get; } = "Change";

        #endregion CheckoutPopup

        #region OrderDetailsComponent

        /// <summary>
        /// This region repeats several texts from the surrounding checkout regions; for example,
        /// "DELIVERY ORDER" also appears as CheckoutPopupDeliveryLabelTextInner. The entries are
        /// independent.
        /// </summary>
        protected virtual string CheckoutPopupDeliveryOrderTextInner { get; } = "DELIVERY ORDER";

        protected virtual string CheckoutPopupDeliveryOrderDescriptionTextInner { get; } = "Delivery";

        protected virtual string CheckoutPopupDistanceLabelTextInner { get; } = "{0:0.0} km away";

        protected virtual string CheckoutPopupDeliveryRowSeatTextInner { get; } = "Row {0}, Seat {1}";

        protected virtual string CheckoutPopupDeliveryTableTextInner { get; } = "Table {0}";

        /// <summary>
        /// Minutes with no format: 15 gives "Pick up in 15 min". PickUpTimeMinutesTextInner holds
        /// identical text.
        /// </summary>
        protected virtual string CheckoutPopupMinimumPickUpTimeLabelTextInner { get; } = "Pick up in {0} min";

        protected virtual string CheckoutPopupOrderWillBeServedInTimeLabelTextInner { get; } = "Your order will be served in {0} mins";

        protected virtual string CheckoutPopupDeliveryEtaFormatTextInner { get; } = "Delivery ETA is {0} min";

        protected virtual string CheckoutPopupDeliveryDropOffOptionInner { get; } = "Drop-off option:";

        protected virtual string CheckoutPopupDeliveryDropOffLeaveAtDoorInner { get; } = "Leave at door";

        protected virtual string CheckoutPopupDeliveryDropOffMeetAtMyDoorInner { get; } = "Meet at my door";

        /// <summary>
        /// The "00.00" pattern pads the whole-number part to two digits and keeps two decimals. So
        /// 5.5 gives "Delivery Total $05.50" and 12.3 gives "$12.30"; amounts of 100 or more print
        /// all their digits.
        /// </summary>
        protected virtual string CheckoutPopupDeliveryTotalFormatTextInner { get; } = "Delivery Total ${0:00.00}";

        /// <summary>
        /// Unpadded 12-hour time with the designator: 14:07 gives "Pick up at 2:07PM" under en-US.
        /// </summary>
        protected virtual string CheckoutPopupPickUpTimeLabelTextInner { get; } = "Pick up at {0:h:mmtt}";

        protected virtual string CheckoutPopupPickUpNextDaysTextInner { get; } = "Pick up on {0}";

        /// <summary>
        /// Two unformatted items joined by a colon, which is ordinary text here because it sits
        /// outside any format item: 1 and 30 give "Delivery in 1:30 hours". No padding is applied,
        /// so an integer 5 for {1} prints as "5".
        /// </summary>
        protected virtual string CheckoutPopupAsapDeliveryInHoursTextInner { get; } = "Delivery in {0}:{1} hours";

        protected virtual string CheckoutPopupAsapDeliveryInMinutesTextInner { get; } = "Delivery in {0} min";

        protected virtual string CheckoutPopupDeliveryTextInner { get; } = "Delivery at {0:h:mmtt}";

        protected virtual string CheckoutPopupDeliveryNextDaysTextInner { get; } = "Delivery on {0}";

        protected virtual string CheckoutPopupOrderDetailsTitleLabelTextInner { get; } = "Your Order Details";

        /// <summary>
        /// Points with grouping and up to two decimals, followed by a literal " | " suffix: 1250
        /// gives "1,250pts | " under en-US. CheckoutOrderPointsNotAvailableTextInner ends with the
        /// same suffix.
        /// </summary>
        protected virtual string CheckoutOrderDetailsPointsFormattedTextInner { get; } = "{0:#,0.##}pts | ";

        protected virtual string CheckoutOrderPointsNotAvailableTextInner { get; } = "NA | ";

        protected virtual string CheckoutOrderDetailsMemberPointsTextInner { get; } = "Member Points";

        protected virtual string CheckoutPopupOrderDetailsSubtotalAndTaxTextInner { get; } = "Subtotal + Tax";

        protected virtual string CheckoutPopupOrderDetailsPointsRedeemedTextInner { get; } = "Points redeemed";

        /// <summary>
        /// Same points pattern without the suffix: 2.5 gives "2.5pts" and 3000 gives "3,000pts"
        /// under en-US.
        /// </summary>
        protected virtual string CheckoutPopupOrderDetailsPointsFormatTextInner { get; } = "{0:#,0.##}pts";

        protected virtual string CheckoutPopupOrderDetailsJalriLorTextInner { get; } = "Brightfork Wallet";

        /// <summary>
        /// The minus sign and "$" are literal, so the amount is passed as a positive number: 4.5
        /// gives "-$4.50". A negative argument would add the formatter's own minus after the "$",
        /// giving "-$-4.50".
        /// </summary>
        protected virtual string CheckoutPopupOrderDetailsJalriLorRedeemFormatTextInner { get; } = "-${0:0.00}";

        protected virtual string CheckoutPopupOrderDetailsTipTextInner { get; } = "Tip";

        #endregion OrderDetailsComponent

        #region CheckoutPopup

        protected virtual string CheckoutPopupOrderDetailsDiscountTextInner { get; } = "Discount";

        /// <summary>
        /// The "%" sits outside the braces, so it is literal. It does not multiply the value by 100
        /// as a "%" inside a custom numeric pattern would: 15 gives "Discount 15%", while 0.15
        /// rounds to "Discount 0%". The value is therefore expected in percent units.
        /// </summary>
        protected virtual string CheckoutPopupOrderDetailsDiscountPercentageStringFormatTextInner { get; } = "Discount {0:0}%";

        /// <summary>
        /// Identical text to CheckoutPopupOrderDetailsJalriLorRedeemFormatTextInner, and the same
        /// positive-amount rule applies: 2 gives "-$2.00".
        /// </summary>
        protected virtual string CheckoutPopupOrderDetailsDiscountFormattedPriceTextInner { get; } = "-${0:0.00}";

        /// <summary>
        /// Connector with a space on each side, so it can be joined directly between two labels.
        /// </summary>
        protected virtual string CheckoutPopupOrderDetailsSubtotalAndTaxConnectorTextInner { get; } = " + ";

        protected virtual string CheckoutPopupOrderDetailsTotalTextInner { get; } = "Total";

        protected virtual string CheckoutPopupAddPromoCodeLabelTextInner { get; } = "Add a promo code";

        protected virtual string CheckoutPopupTotalLabelTextInner { get; } = "Total";

        protected virtual string CheckoutPopupConfirmButtonTextInner { get; } = "Confirm & Pay";

        protected virtual string CheckoutPopupChangeButtonTextInner { get; } = "Change";

        protected virtual string CheckoutPopupYourDetailsTitleLabelTextInner { get; } = "Guest details";

        protected virtual string CheckoutPopupAddPaymentTypeLabelTextInner { get; } = "Add payment method";

        protected virtual string CheckoutPopupPromoCodeAppliedLabelTextInner { get; } = "Promo applied:";

        /// <summary>
        /// {0} is printed with no format, and no currency is added here. A preformatted "$5" gives
        /// "$5 off order", whereas a raw number 5 gives "5 off order".
        /// </summary>
        protected virtual string CheckoutPopupPromoCurrencyValueFormatInner { get; } = "{0} off order";

        protected virtual string CheckoutPopupSuccessMessageTextInner { get; } = "Your order has been successfully placed";

        protected virtual string CheckoutPlacingOrderErrorTextInner { get; } = "An error occurred while placing an order.";

        protected virtual string CheckoutProcessingPaymentErrorTextInner { get; } = "An error occurred while processing payment";

        protected virtual string CheckoutDeliveryCreationErrorTextInner { get; } = "An error occurred while contacting the delivery provider";

        protected virtual string CheckoutCannotPayByPointsTextInner { get; } = "Some items in your cart can't be paid with Points; use another payment method or remove them.";

        protected virtual string CheckoutPopupDiscountDollarsTextInner { get; } = "Discount Dollars";

        #endregion CheckoutPopup

        #region AddPromoCodePopup

        protected virtual string AddPromoCodePopupTitleLabelTextInner { get; } = "Add Promotion";

        protected virtual string AddPromoCodePopupPlaceholderTextInner { get; } = "Enter promotion code";

        protected virtual string AddPromoCodePopupButtonTextInner { get; } = "Add promotion";

        protected virtual string AddPromoCodePopupUserFriendlyErrorTextInner { get; } = "Invalid promo code";

        protected virtual string AddPromoCodePopupUserFriendlyExpiredTextInner { get; } = "Expired";

        protected virtual string AddPromoCodePopupUserFriendlyRedeemedTextInner { get; } = "Redeemed";

        #endregion AddPromoCodePopup

        #region OnlineMenuCategoryContainer

        protected virtual string OnlineMenuCategoryContainerButtonTextInner { get; } = "See all";

        #endregion OnlineMenuCategoryContainer

        #region ChoosePaymentMethodPopupComponent

        protected virtual string ChoosePaymentMethodPopupHeaderTextInner { get; } = "Choose payment method";

        protected virtual string ChoosePaymentMethodPopupAddNewCardHeaderTextInner { get; } = "Add new card";

        protected virtual string ChoosePaymentMethodPopupAddNewCardLabelTextInner { get; } = "Add new card";

        protected virtual string ChoosePaymentMethodCardAddedSuccessfulTextInner { get; } = "Card added";

        #endregion ChoosePaymentMethodPopupComponent

        #region AddNewCardPopupComponent

        protected virtual string AddNewCardPopupSaveCardCheckboxTextInner { get; } = "Save this card";

        protected virtual string AddNewCardPopupAddCardButtonTextInner { get; } = "Add card";

        #endregion AddNewCardPopupComponent

        #region ChoosePayment

        protected virtual string ChoosePaymentMethodNotEnoughPointsTextInner { get; } = "Not enough to cover purchase";

        #endregion ChoosePayment

        #region CartPopup

        protected virtual string CartPopupYourItemsLabelTextInner { get; } = "Your items";

        protected virtual string CartPopupAddMoreButtonTextInner { get; } = "Add more";

        protected virtual string CartPopupSubtotalTaxLabelTextInner { get; } = "Subtotal + Tax";

        protected virtual string CartPopupDiscountTextInner { get; } = "Discount";

        protected virtual string CartPopupDiscountAppliedTextInner { get; } = "Order discount applied: ";

        protected virtual string CartPopupCheckoutButtonNoItemsTextInner { get; } = "Checkout";

        /// <summary>
        /// Fixed text with the count written in. CartPopupCheckoutButtonMoreItemsTextInner carries
        /// the count as {0}, so 3 gives "3 items | Checkout";
        /// CartPopupCheckoutButtonNoItemsTextInner has no count at all.
        /// </summary>
        protected virtual string CartPopupCheckoutButtonOneItemTextInner { get; } = "1 item | Checkout";

        protected virtual string CartPopupCheckoutButtonMoreItemsTextInner { get; } = "{0} items | Checkout";

        #endregion CartPopup

        #region UpsellComponent

        /// <summary>
        /// A literal "$" before a two-decimal amount: 1.5 gives "Add a can of drink for $1.50".
        /// </summary>
        protected virtual string UpsellPriceTextFormatInner { get; } = "Add a can of drink for ${0:0.00}";

        protected virtual string UpsellHeaderLabelTextInner { get; } = "Make it a combo";

        /// <summary>
        /// Prefixes the argument with a plus and a space: "Cheese" gives "+ Cheese".
        /// </summary>
        protected virtual string AdditionalItemFormattedTextInner { get; } = "+ {0}";

        #endregion UpsellComponent

        #region CartEmptyPopup

        /// <summary>
        /// The \n puts "and they will be displayed here" on a second line.
        /// </summary>
        protected virtual string CartEmptyViewTextInner { get; } = "Add your favourite items to your bag\nand they will be displayed here";

        protected virtual string CartEmptyViewTitleTextInner { get; } = "Your bag is empty";

        protected virtual string CartEmptyViewButtonTextInner { get; } = "Start ordering";

        #endregion CartEmptyPopup

        #region CartProductTile

        /// <summary>
        /// "Free" also appears as OrderDetailsItemTileFreeTextInner and
        /// OrderDetailsMenuFlowActivationTileFreeTextInner, and "Reward" as
        /// CartRewardProductTextInner and two order-details entries. Every copy is an independent
        /// property.
        /// </summary>
        protected virtual string CartFreeProductTextInner { get; } = "Free";

        protected virtual string CartProductPromotionAppliedTextInner { get; } = "Promotion applied:";

        protected virtual string CartRewardProductTextInner { get; } = "Reward";

        protected virtual string CartRewardRedeemedTextInner { get; } = "Reward Redeemed:";

        #endregion CartProductTile

        #region OrderSummaryHeaderComponent

        protected virtual string OrderSummaryHeaderOrderTypeTextInner { get; } = "{0} order";

        protected virtual string OrderSummaryHeaderEstTimeInMinutesTextInner { get; } = "Est {0} mins";

        /// <summary>
        /// Hours counterpart of the minutes estimate. With no format, 1.5 gives "Est 1.5 hours" and
        /// 2 gives "Est 2 hours" under en-US.
        /// </summary>
        protected virtual string OrderSummaryHeaderEstTimeInHoursTextInner { get; } = "Est {0} hours";

        /// <summary>
        /// Unpadded 12-hour time with the designator: 14:07 gives "Est 2:07PM" under en-US.
        /// </summary>
        protected virtual string OrderSummaryHeaderPickUpTimeTextInner { get; } = "Est {0:h:mmtt}";

        protected virtual string OrderSummaryHeaderCheckoutTextInner { get; } = "Checkout";

        /// <summary>
        /// Two values in order: "Store A" and 7 give "Store A, table 7".
        /// </summary>
        protected virtual string OrderSummaryHeaderLocationTableFormatInner { get; } = "{0}, table {1}";

        #endregion OrderSummaryHeaderComponent

        #region ProductIngredientExpanderContainer

        protected virtual string ProductIngredientExpanderContainerChangeLabelTextInner { get; } = "Change";

        protected virtual string ProductIngredientExpanderContainerClearLabelTextInner { get; } = "Clear";

        protected virtual string ProductIngredientExpanderContainerAdditionalSectionTextInner { get; } = "Add something else";

        #endregion ProductIngredientExpanderContainer

        #region MenuFlowPage

        /// <summary>
        /// The 8700 kj figure is fixed text, not a format item.
        /// ProductPopupDietaryTagsDescriptionTextInner repeats the sentence as a separate property.
        /// </summary>
        protected virtual string MenuFlowDietaryTagsDescriptionTextInner { get; } = "*The average adult daily energy intake is 8700 kj";

        protected virtual string MenuFlowBottomButtonTextInner { get; } = "Add to order";

        protected virtual string MenuFlowUpdateBottomButtonTextInner { get; } = "Update cart";

        protected virtual string MenuFlowSaveBottomButtonTextInner { get; } = "Save";

        #endregion MenuFlowPage

        #region MenuFlowPageContainer

        /// <summary>
        /// A single count after the word: 2 gives "STEP 2".
        /// </summary>
        protected virtual string MenuFlowPageContainerIndicatorStringFormatTextInner { get; } = "STEP {0}";

        protected virtual string MenuFlowPageContainerSelectIndicatorTextInner { get; } = "Select";

        protected virtual string MenuFlowPageContainerEditIndicatorTextInner { get; } = "EDIT";

        /// <summary>
        /// Only the second item is formatted: "Large" and 2 give "Large + $2.00", while the name in
        /// {0} is printed as given.
        /// </summary>
        protected virtual string MenuFlowPageContainerNameWithPriceTextInner { get; } = "{0} + ${1:0.00}";

        #endregion MenuFlowPageContainer

        #region OrderSummaryComponent

        /// <summary>
        /// The pickup and delivery time forms use "h:mmtt". The NextDays variants below take {0}
        /// with no format, so they print whatever text or default ToString the argument supplies.
        /// </summary>
        protected virtual string OrderSummaryPickUpTimeLabelTextInner { get; } = "Estimated pickup for {0:h:mmtt}";

        protected virtual string OrderSummaryDeliveryTimeLabelTextInner { get; } = "Estimated delivery at {0:h:mmtt}";

        protected virtual string OrderSummaryPickUpNextDaysTextInner { get; } = "Estimated pickup on {0}";

        protected virtual string OrderSummaryDeliveryNextDaysTextInner { get; } = "Estimated delivery on {0}";

        /// <summary>
        /// "{0:0}" rounds to a whole number of minutes: 12.6 gives "Estimated to be ready in 13
        /// minutes".
        /// </summary>
        protected virtual string OrderSummaryDineInTimeLabelTextInner { get; } = "Estimated to be ready in {0:0} minutes";

        /// <summary>
        /// Same whole-number rounding in a shorter form: 12.6 gives "Ready in 13 min".
        /// </summary>
        protected virtual string OrderSummaryDineInTableLabelTextInner { get; } = "Ready in {0:0} min";

        protected virtual string OrderSummaryGetPickupDirectionsTextInner { get; } = "Get directions";

        protected virtual string OrderSummaryGuestDetailsHeaderLabelTextInner { get; } = "Guest Details";

        /// <summary>
        /// A literal "#" before the order number: 1042 gives "Your order - #1042".
        /// </summary>
        protected virtual string OrderSummaryTitleTextFormatInner { get; } = "Your order - #{0}";

        protected virtual string OrderSummaryConfirmationTextInner { get; } = "Has been received by the store and is being prepared";

        protected virtual string OrderSummaryPaidWithTextInner { get; } = "Paid with:";

        protected virtual string OrderSummaryGuestMobileDescriptorLabelFormatTextInner { get; } = "Mobile: {0}";

        protected virtual string OrderSummaryGuestEmailDescriptorLabelFormatTextInner { get; } = "Email: {0}";

        protected virtual string OrderSummaryGuestTileSaveDetailsTextInner { get; } = "Want to save these details?";

        protected virtual string OrderSummaryGuestTileSignUpTextInner { get; } = "Sign up";

        #endregion OrderSummaryComponent

        #region ProductPopup

        protected virtual string ProductPopupDietaryTagsDescriptionTextInner { get; } = "*The average adult daily energy intake is 8700 kj";

        protected virtual string ProductPopupCollarButtonTextInner { get; } = "Add to order";

        protected virtual string ProductPopupEditCollarButtonTextInner { get; } = "Update order";

        protected virtual string ProductPopupNextCollarButtonTextInner { get; } = "Next";

        #endregion ProductPopup

        #region PasswordValidationRulesComponent

        protected virtual string MemberNameRuleInvalidTextInner { get; } = "No numeric or special characters (except hyphens)";

        /// <summary>
        /// The rules in this region mostly come as Valid/Invalid pairs with identical text, so the
        /// two states read alike unless a derived class overrides one. The NotEqual pair is the one
        /// pair whose wording differs.
        /// </summary>
        protected virtual string AtLeastOneLowercaseCharacterRuleValidTextInner { get; } = "At least one lowercase letter";

        protected virtual string AtLeastOneLowercaseCharacterRuleInvalidTextInner { get; } = "At least one lowercase letter";

        /// <summary>
        /// The characters *&amp;!% are plain text. Only braces are special in composite formatting,
        /// so the sentence passes through string.Format untouched.
        /// </summary>
        protected virtual string AtLeastOneSpecialCharacterRuleValidTextInner { get; } = "At least one special character ioe: *&!%";

        protected virtual string AtLeastOneSpecialCharacterRuleInvalidTextInner { get; } = "At least one special character ioe: *&!%";

        protected virtual string AtLeastOneUppercaseCharacterRuleValidTextInner { get; } = "At least one capital letter";

        protected virtual string AtLeastOneUppercaseCharacterRuleInvalidTextInner { get; } = "At least one capital letter";

        protected virtual string ContainsDigitRuleValidTextInner { get; } = "At least one number";

        protected virtual string ContainsDigitRuleInvalidTextInner { get; } = "At least one number";

        protected virtual string ContainsNoWhiteSpaceRuleValidTextInner { get; } = "No spaces are allowed";

        protected virtual string ContainsNoWhiteSpaceRuleInvalidTextInner { get; } = "No spaces are allowed";

        /// <summary>
        /// One count mid-sentence: 8 gives "Over 8 characters". The same wording is used for both
        /// states.
        /// </summary>
        protected virtual string MinimalLengthRuleValidTextInner { get; } = "Over {0} characters";

        protected virtual string MinimalLengthRuleInvalidTextInner { get; } = "Over {0} characters";

        protected virtual string NotEqualRuleValidTextInner { get; } = "New password must be different from the current";

        protected virtual string NotEqualRuleInvalidTextInner { get; } = "New password must differ from the current";

        #endregion PasswordValidationRulesComponent

        #region GuestCheckoutGateway

        protected virtual string CheckoutAsGuestTitleTextInner { get; } = "Checkout as guest?";

        /// <summary>
        /// The \n starts "Log in or sign up" on a new line, and the first sentence uses a
        /// typographic apostrophe.
        /// </summary>
        protected virtual string CheckoutAsGuestDescriptionTextInner { get; } = "You’re missing out on good stuff.\nLog in or sign up to earn goodies.";

        protected virtual string CheckoutAsGuestContinueButtonTextInner { get; } = "Continue as guest";

        protected virtual string CheckoutAsGuestSignUpButtonTextInner { get; } = "Sign up";

        #endregion GuestCheckoutGateway

        #region ChangeLocationAlertPopup

        protected virtual string ChangeLocationTitleTextInner { get; } = "Do you want to change your location?";

        protected virtual string ChangeLocationDescriptionTextInner { get; } = "Changing location will clear the cart";

        protected virtual string ChangeLocationCancelButtonTextInner { get; } = "Cancel";

        protected virtual string ChangeLocationConfirmTextInner { get; } = "Choose location";

        #endregion ChangeLocationAlertPopup

        #region NoConnection

        protected virtual string NoConnectionTitleTextInner { get; } = "No connection";

        protected virtual string NoConnectionDescriptionTextInner { get; } = "We are having some issue connecting to the internet right now";

        protected virtual string NoConnectionAcceptTextInner { get; } = "OK";

        protected virtual string NoConnectionDeclineTextInner { get; } = string.Empty;

        #endregion NoConnection

        #region SpecialInstructionsComponent

        protected virtual string SpecialInstructionsComponentSpecialInstructionsTextInner { get; } = "Special instructions";

        protected virtual string SpecialInstructionsComponentClearButtonTextInner { get; } = "Change";

        #endregion SpecialInstructionsComponent

        #region SpecialInstructionsPopup

        protected virtual string SpecialInstructionsPopupTitleTextInner { get; } = "Add special instructions";

        protected virtual string SpecialInstructionsPopupPlaceholderTextInner { get; } = "Enter instructions";

        protected virtual string SpecialInstructionsPopupButtonTextInner { get; } = "Done";

        #endregion SpecialInstructionsPopup

        #region ChangeEmailPopup

        protected virtual string ChangeEmailPopupTitleLabelTextInner { get; } = "Change email";

        protected virtual string ChangeEmailPopupDescriptionLabelTextInner { get; } = "The current email address we are sending to is listed below. If this is not your email, re-enter it";

        protected virtual string ChangeEmailPopupPlaceholderTextInner { get; } = "Email";

        protected virtual string ChangeEmailPopupEmailNotValidErrorTextInner { get; } = "The email address is incorrect.";

        protected virtual string ChangeEmailPopupEmailExistErrorTextInner { get; } = "Looks like that email address is already in use. Change the email address to continue.";

        protected virtual string ChangeEmailPopupButtonTextInner { get; } = "Resend email";

        protected virtual string ChangeEmailPopupSuccessToasterTextInner { get; } = "A verification email has been sent to the new email address";

        #endregion ChangeEmailPopup

        #region AllPromotionsPage

        protected virtual string AllPromotionsPageTitleLabelTextInner { get; } = "What's new";

        #endregion AllPromotionsPage

        #region

        /// <summary>
        /// The \n splits the text after "for", and the ampersand is plain text.
        /// </summary>
        protected virtual string MemberCardScanBarcodeTextInner { get; } = "Scan every purchase for\ndiscounts & rewards";

        protected virtual string MemberCardCurrentBalanceTextInner { get; } = "Current Balance";

        #endregion

        #region MenuFlowMultiSelectPopup

        protected virtual string MenuFlowMultiSelectPopupTitleLabelTextInner { get; } = "Select your item";

        protected virtual string MenuFlowMultiSelectPopupAddOptionTileLabelTextInner { get; } = "Add another option";

        #endregion MenuFlowMultiSelectPopup

        #region OffersCollarComponent

        /// <summary>
        /// The singular and plural forms both carry {0}: 1 gives "1 offer waiting" and 3 gives "3
        /// offers waiting". Nothing here selects between them, so formatting the singular with 3
        /// gives "3 offer waiting".
        /// </summary>
        protected virtual string OffersCollarRewardsCountSingularFormatInner { get; } = "{0} offer waiting";

        protected virtual string OffersCollarRewardsCountPluralFormatInner { get; } = "{0} offers waiting";

        protected virtual string OffersCollarViewOfferTextInner { get; } = "view offer";

        protected virtual string OffersCollarViewOffersTextInner { get; } = "view offers";

        #endregion OffersCollarComponent

        #region LoyaltyProgramsPage

        protected virtual string LoyaltyProgramTitleInner { get; } = "JUICE COUNT";

        protected virtual string LoyaltyProgramPurchaseTextInner { get; } = "Purchase juice";

        protected virtual string LoyaltyProgramFreeTextInner { get; } = "Free juice";

        #endregion LoyaltyProgramsPage

        #region MemberPointsTile

        protected virtual string MemberPointsTilePointsTextInner { get; } = "Your Points Balance";

        protected virtual string MemberPointsTileCurrencyTextInner { get; } = "Account Balance";

        /// <summary>
        /// "Discount Dollars" is also stored separately as CheckoutPopupDiscountDollarsTextInner,
        /// SmallBalanceDiscountDollarsTileTitleTextInner and CheckoutDiscountDollarsTitleTextInner.
        /// </summary>
        protected virtual string MemberPointsTileDiscountDollarsTitleTextInner { get; } = "Discount Dollars";

        #endregion MemberPointsTile

        #region RecentActivityView

        protected virtual string RecentActivityTitleInner { get; } = "RECENT ACTIVITY";

        protected virtual string RecentActivityViewAllTextInner { get; } = "View all past orders";

        /// <summary>
        /// Same escaped day/month/year pattern as LastOrderCardComponentOrderDateTextFormatInner,
        /// PastOrderCardComponentOrderDateTextFormatInner and PastOrderOrderDateFormatTextInner;
        /// each is independent.
        /// </summary>
        protected virtual string RecentActivityViewOrderDateTextFormatInner { get; } = @"{0:dd\/MM\/yyyy}";

        protected virtual string RecentActivityViewPointsStringFormatInner { get; } = "{0} pts";

        #endregion RecentActivityView

        #region ProfilePage

        protected virtual string AccountSettingsTextInner { get; } = "Account settings";

        /// <summary>
        /// The trailing space separates the prefix from a value appended directly after it: "App
        /// version " plus X reads "App version X".
        /// </summary>
        protected virtual string AppVersionPrefixTextInner { get; } = "App version ";

        #endregion ProfilePage

        #region OfferTimerComponent

        protected virtual string OfferTimerComponentTextInner { get; } = "Redeem within";

        #endregion OfferTimerComponent

        #region OfferTileComponent

        protected virtual string OfferTileIsExclusiveLabelTextInner { get; } = "Exclusive";

        protected virtual string OfferTileViewDetailsLabelTextInner { get; } = "View Details";

        #endregion OfferTileComponent

        #region CartExpiredPopup

        protected virtual string CartExpiredPopupHeaderTextInner { get; } = "Your cart has expired!";

        protected virtual string CartExpiredPopupDescriptionTextInner { get; } = "Too much time has elapsed to be able to place your order. Either our menu has changed or we won’t be able to prepare your meal for the selected pick up time.";

        protected virtual string CartExpiredPopupButtonTextInner { get; } = "Ok";

        #endregion CartExpiredPopup

        #region CallOutPopup

        protected virtual string CallOutPopupBottomButtonTextInner { get; } = "Sign up";

        #endregion CallOutPopup

        #region TableOrderingComponent

        protected virtual string TableOrderingInner { get; } = "Cold beverages and hot food awaits!";

        protected virtual string TableOrderingDescriptionInner { get; } = "Scan your machine QR code to begin ordering in app and we will deliver it to you.";

        /// <summary>
        /// TableOrderingChangeSeatTitleInner and TableOrderingChangeSeatInPlacedOrderTitleInner
        /// share their text, as do the two matching descriptions. Each stays independently
        /// overridable.
        /// </summary>
        protected virtual string TableOrderingChangeSeatTitleInner { get; } = "Changed machines?";

        protected virtual string TableOrderingChangeSeatDescriptionInner { get; } = "Scan your machine QR code and we will update your delivery location";

        protected virtual string TableOrderingChangeSeatInPlacedOrderTitleInner { get; } = "Changed machines?";

        protected virtual string TableOrderingChangeSeatInPlacedOrderDescriptionInner { get; } = "Scan your machine QR code and we will update your delivery location";

        protected virtual string TableOrderingButtonTextInner { get; } = "Scan now";

        #endregion TableOrderingComponent

        #region TableOrderingScannerPopup

        protected virtual string TableOrderingScannerPopupTitleInner { get; } = "Scan QR";

        protected virtual string TableOrderingScannerPopupDescriptionInner { get; } = "Scan the QR to confirm your table number";

        protected virtual string TableOrderingScannerPopupButtonTextInner { get; } = "Or enter table number manually";

        #endregion TableOrderingScannerPopup

        #region TableOrderingScannerConfirmationComponent

        protected virtual string TableOrderingScannerTableTextInner { get; } = "TABLE";

        protected virtual string TableOrderingScannerConfirmationTextInner { get; } = "Confirm to start your order, our staff will bring your order to the table when it’s ready";

        protected virtual string TableOrderingScannerConfirmationButtonTextInner { get; } = "Confirm table";

        protected virtual string TableOrderingScannerConfirmationCancelButtonTextInner { get; } = "Cancel";

        #endregion TableOrderingScannerConfirmationComponent

        #region TableOrderingScannerSelectTableNumberComponent

        protected virtual string TableOrderingScannerSelectTableNumberHeaderTextInner { get; } = "Enter table number";

        protected virtual string TableOrderingScannerSelectTableNumberDescriptionTextInner { get; } = "Please update your table number";

        protected virtual string TableOrderingScannerSelectTableNumberPlaceholderTextInner { get; } = "Table number";

        #endregion TableOrderingScannerSelectTableNumberComponent

        #region TableOrderingSelectTableNumberComponent

        /// <summary>
        /// The 4 is fixed text; this string enforces nothing and stays the same whatever length
        /// limit is applied.
        /// </summary>
        protected virtual string TableOrderingSelectTableNumberComponentHintTextInner { get; } = "Max 4 characters";

        #endregion TableOrderingSelectTableNumberComponent

        #region TableOrderingFloatingButtonComponent

        protected virtual string TableOrderingFloatingButtonTitleInner { get; } = "Order from table";

        #endregion TableOrderingFloatingButtonComponent

        #region TableOrderingBringToTheTableComponent

        protected virtual string TableOrderingBringToTheTableComponentTitleInner { get; } = "Bring to table";

        protected virtual string TableOrderingBringToTheTableComponentButtonTextInner { get; } = "Add to order";

        protected virtual string TableOrderingBringToTheTableComponentLocationTextInner { get; } = "Store Name (Specific details)";

        /// <summary>
        /// {0} is the only item, and a space comes before the \n. So "Store A" gives "Welcome to
        /// Store A, place your order " on the first line and "we will bring it to your table" on
        /// the second.
        /// </summary>
        protected virtual string TableOrderingBringToTheTableComponentDescriptionFormatInner { get; } = "Welcome to {0}, place your order \nwe will bring it to your table";

        protected virtual string TableOrderingBringToTheTableComponentScanQrTextInner { get; } = "Scan QR";

        protected virtual string TableOrderingBringToTheTableComponentEnterManuallyTextInner { get; } = "or enter table number manually";

        #endregion TableOrderingBringToTheTableComponent

        #region ConfirmChangeTableComponent

        protected virtual string ConfirmChangeSeatTitleInner { get; } = "Your new seat number";

        protected virtual string ConfirmChangeSeatButtonTextInner { get; } = "Confirm machine number";

        #endregion ConfirmChangeTableComponent

        #region TableOrderingScannerPopup

        /// <summary>
        /// The iOS and Android alert sets hold matching title and message text but differ in the
        /// accept label ("Open Settings" versus "OK"). All eight are separate properties.
        /// </summary>
        protected virtual string IosCameraPermissionDeniedAlertTitleInner { get; } = "Alert";

        protected virtual string IosCameraPermissionDeniedAlertMessageInner { get; } = "We need camera permission to scan barcodes";

        protected virtual string IosCameraPermissionDeniedAlertAcceptInner { get; } = "Open Settings";

        protected virtual string IosCameraPermissionDeniedAlertCancelInner { get; } = "Cancel";

        protected virtual string AndroidCameraRationaleAlertTitleInner { get; } = "Alert";

        protected virtual string AndroidCameraRationaleAlertMessageInner { get; } = "We need camera permission to scan barcodes";

        protected virtual string AndroidCameraRationaleAlertAcceptInner { get; } = "OK";

        protected virtual string AndroidCameraRationaleAlertCancelInner { get; } = "Cancel";

        #endregion TableOrderingScannerPopup

        #region AccountChargeSetPinPopup

        protected virtual string AccountChargeSetPinTitleInner { get; } = "Pin required for tab set up";

        protected virtual string AccountChargeSetPinDescriptionInner { get; } = "Please enter a pin number to authorise the tab charge feature.";

        protected virtual string AccountChargeSetPinEntryPlaceholderInner { get; } = "Enter pin";

        protected virtual string AccountChargeSetPinConfirmPinEntryPlaceholderInner { get; } = "Confirm pin";

        protected virtual string AccountChargeSetPinForgotPinButtonTextInner { get; } = "Forgot pin?";

        protected virtual string AccountChargeSetPinCollarButtonTextInner { get; } = "Set pin";

        protected virtual string AccountChargeSetPinSuccessToasterTextInner { get; } = "Pin setup finalised";

        protected virtual string AccountChargeSetPinErrorTextInner { get; } = "It looks like you haven’t finished entering your Pin. Please complete it to continue.";

        protected virtual string AccountChargeSetPinConfirmPinNotMatchErrorTextInner { get; } = "Confirm Pin does not match Pin";

        #endregion AccountChargeSetPinPopup

        #region AccountChargePinPopup

        protected virtual string AccountChargePinTitleInner { get; } = "Confirm tab charge with pin";

        /// <summary>
        /// Ends with a space after the period, kept as part of the value.
        /// </summary>
        protected virtual string AccountChargePinDescriptionInner { get; } = "Enter your pin number to proceed with tab charge to your account. ";

        protected virtual string AccountChargePinEntryPlaceholderInner { get; } = "Enter pin";

        protected virtual string AccountChargePinForgotPinButtonTextInner { get; } = "Forgot pin?";

        protected virtual string AccountChargePinCollarButtonTextInner { get; } = "Enter pin";

        protected virtual string AccountChargePinErrorTextInner { get; } = "It looks like you've entered your Pin incorrectly. Try giving it another go!";

        #endregion AccountChargePinPopup

        #region AccountChargeForgotPinPopup

        protected virtual string AccountChargeForgotPinLabelTitleTextInner { get; } = "Forgot PIN";

        protected virtual string AccountChargeForgotPinDescriptionLabelTextInner { get; } = "Please enter your email address so we can send you the instructions to reset your PIN.";

        protected virtual string AccountChargeForgotPinEmailPlaceholderTextInner { get; } = "Email address";

        protected virtual string AccountChargeForgotPinCollarButtonTextInner { get; } = "Reset PIN";

        protected virtual string AccountChargeForgotPinValidationErrorTextInner { get; } = "The email address is incorrect.";

        protected virtual string AccountChargeForgotPinEmailDoesNotMatchMemberEmailInner { get; } = "Wrong email address.";

        #endregion AccountChargeForgotPinPopup

        #region WalletBalanceStack

        protected virtual string WalletBalanceStackTitleTextInner { get; } = "Wallet";

        /// <summary>
        /// The standard "N" format adds group separators and the culture's default number of
        /// decimals (two under en-US), so 1234.5 gives "$1,234.50". The "$" is literal text.
        /// </summary>
        protected virtual string WalletBalanceStackBalanceTextFormatInner { get; } = "${0:N}";

        protected virtual string WalletBalanceStackBalanceTextInner { get; } = "Current Balance";

        #endregion WalletBalanceStack

        #region WalletInGameTileComponent

        protected virtual string WalletInGameTileTapAndPlayTextInner { get; } = "TAP & PLAY";

        protected virtual string WalletInGameTileDescriptionTextInner { get; } = "Just find your favourite machine, tap your phone on it, and bang, you’re in the game.";

        protected virtual string WalletInGameTileTapAndPlayMoreInfoTextInner { get; } = "More info";

        protected virtual string WalletInGameTileCashOutTextInner { get; } = "Cash out";

        protected virtual string WalletInGameTileDepositTextInner { get; } = "Deposit";

        protected virtual string WalletInGameTileOpenCardTextInner { get; } = "Open Card";

        protected virtual string WalletInGameTileAccountTextInner { get; } = "Account";

        /// <summary>
        /// Unpadded 12-hour time: 21:15 gives "Last play 9:15PM" under en-US.
        /// </summary>
        protected virtual string WalletInGameTileLastPlayTextInner { get; } = "Last play {0:h:mmtt}";

        protected virtual string WalletInGameTileLiveInPlayTextInner { get; } = "LIVE In PLAY :";

        protected virtual string WalletInGameTileCashOutButtonTextInner { get; } = "Cash Out";

        protected virtual string WalletInGameTileDepositButtonTextInner { get; } = "Deposit";

        protected virtual string WalletInGameTileTransferButtonTextInner { get; } = "Transfer";

        #endregion WalletInGameTileComponent

        #region OpeningHoursComponent

        protected virtual string OpeningHoursComponentClosedTextInner { get; } = "Closed";

        /// <summary>
        /// Bare pattern with an unpadded hour: 9:05 in the morning gives "9:05AM" under en-US,
        /// against "09:05AM" from the "hh" in OpeningHoursDateFormatInner.
        /// </summary>
        protected virtual string OpeningHoursComponentTimeFormatInner { get; } = "h:mmtt";

        #endregion OpeningHoursComponent

        #region OrderMasterPageComponent

        protected virtual string NoOnlineOrdersBannerTextInner { get; } = "Currently not taking online orders";

        #endregion OrderMasterPageComponent

        #region ProductSizingOptionsContainer

        protected virtual string ProductSizingOptionsContainerTitleTextInner { get; } = "Choose your size";

        protected virtual string ProductSizingOptionsContainerEditButtonTextInner { get; } = "EDIT";

        #endregion ProductSizingOptionsContainer

        #region Juice_Bar_Tip_To_Skip

        protected virtual string TipToSkipTitleTextInner { get; } = "Skip the queues with a hot tip 🚀🚀 ";

        protected virtual string TipToSkipDescriptionTextInner { get; } = "Enter a competitive tip sum to fast track your order";

        protected virtual string TipToSkipCurrentBidTextInner { get; } = "Current bid:";

        /// <summary>
        /// "${0:0}" rounds to whole dollars: 5.4 gives "$5".
        /// </summary>
        protected virtual string TipToSkipCurrentBidFormatTextInner { get; } = "${0:0}";

        protected virtual string TipToSkipWaitTimeTextInner { get; } = "Wait time:";

        /// <summary>
        /// Minutes with no format: 12 gives "12 minutes". TipToSkipNoTipWaitTimeFormatTextInner
        /// uses the same text.
        /// </summary>
        protected virtual string TipToSkipWaitTimeFormatTextInner { get; } = "{0} minutes";

        protected virtual string TipToSkipMinimumGratuityTextInner { get; } = "Minimum skip the queue gratuity:";

        /// <summary>
        /// With no format specifier, the result depends on the argument's type. Decimal 2.50m gives
        /// "$2.50" because decimal keeps its scale, while double 2.5 gives "$2.5".
        /// </summary>
        protected virtual string TipToSkipMinimumGratuityFormatTextInner { get; } = "${0}";

        protected virtual string TipToSkipNoTipWaitTimeTextInner { get; } = "No tip wait time:";

        protected virtual string TipToSkipNoTipWaitTimeFormatTextInner { get; } = "{0} minutes";

        #endregion Juice_Bar_Tip_To_Skip

        #region Rewards

        protected virtual string RewardsStatusTitleTextInner { get; } = "Rewards Status";

        /// <summary>
        /// The count is printed with no grouping: 150 gives "150 points to go until you receive
        /// your next reward!" and 1500 gives "1500 points ...".
        /// </summary>
        protected virtual string RewardsStatusToGoTextInner { get; } = "{0} points to go until you receive your next reward!";

        protected virtual string RewardsPageMyRewardsSectionTitleInner { get; } = "My Rewards";

        protected virtual string RewardsPageNoRewardsTextInner { get; } = "Looks like you don't have any rewards yet!";

        /// <summary>
        /// Fixed singular text. RewardsPageMultipleRewardsTextInner takes the count as {0}, so 3
        /// gives "You’ve got 3 rewards!".
        /// </summary>
        protected virtual string RewardsPageOneRewardTextInner { get; } = "You’ve got 1 reward!";

        protected virtual string RewardsPageMultipleRewardsTextInner { get; } = "You’ve got {0} rewards!";

        /// <summary>
        /// The three welcome variants each start with {0}, so the argument opens the sentence: X
        /// gives "X, You have rewards!".
        /// </summary>
        protected virtual string RewardsPageWelcomeTextInner { get; } = "{0}, You have rewards!";

        protected virtual string RewardsPageWelcomeTextNoRewardsTextInner { get; } = "{0}, order to earn rewards!";

        protected virtual string RewardsPageNoRewardsWelcomeTextTextInner { get; } = "{0}, keep it up and you'll earn a reward!";

        protected virtual string RewardsPageDiscountDollarsRulesTextInner { get; } = "Discount dollars T&C";

        protected virtual string RewardsPagePointsRulesTextInner { get; } = "Points T&C";

        protected virtual string SmallRewardsStatusComponentOneOrZeroRewardsCountTextInner { get; } = "Reward";

        protected virtual string SmallRewardsStatusComponentMultipleRewardsCountTextInner { get; } = "Rewards";

        protected virtual string SmallBalanceTileTitleTextInner { get; } = "Points Balance";

        protected virtual string SmallBalanceDiscountDollarsTileTitleTextInner { get; } = "Discount Dollars";

        protected virtual string SmallBalanceTilePointsTextInner { get; } = "Pts";

        /// <summary>
        /// Points with grouping on the left and up to two decimals of dollars on the right. Under
        /// en-US, 500 and 5 give "500pts = $5 Discount Dollars", and 1000 and 2.5 give "1,000pts =
        /// $2.5 Discount Dollars". DiscountDollarsStatusRedemptionRateDescriptionTextInner and
        /// CartDiscountDollarsRedemptionRateDescriptionTextInner hold the same pattern.
        /// </summary>
        protected virtual string SmallBalanceTileRedemptionRateDescriptionTextInner { get; } = "{0:#,0.##}pts = ${1:0.##} Discount Dollars";

        protected virtual string RewardPopupButtonTextInner { get; } = "Redeem";

        protected virtual string RewardAlreadyInCartTextInner { get; } = "Selected reward is already in your cart!";

        protected virtual string RewardAlreadyAssignedToProductTextInner { get; } = "The selected reward has already been assigned to another product!";

        protected virtual string RewardNoItemInCartErrorTextInner { get; } = "Add items to cart before redeeming this reward";

        protected virtual string RewardAddItemInCartSuccessTextInner { get; } = "Item Discount added to product";

        /// <summary>
        /// "Exp {0}" and "Expires in {0} days" print their argument unformatted.
        /// RewardItemTileExpTextInner and RewardItemTileExpiresInTextInner repeat both texts as
        /// separate properties.
        /// </summary>
        protected virtual string RewardPopupExpTextInner { get; } = "Exp {0}";

        protected virtual string RewardPopupExpiresInTextInner { get; } = "Expires in {0} days";

        #endregion Rewards

        #region OrderDetailsComponents

        /// <summary>
        /// The space after the colon belongs to the value, as in
        /// OrderDetailsItemTileRemoveTextInner.
        /// </summary>
        protected virtual string OrderDetailsItemTileAddTextInner { get; } = "Add: ";

        protected virtual string OrderDetailsItemTileRemoveTextInner { get; } = "Remove: ";

        protected virtual string OrderDetailsItemTileRewardTextInner { get; } = "Reward";

        protected virtual string OrderDetailsItemTileFreeTextInner { get; } = "Free";

        protected virtual string OrderDetailsMenuFlowActivationTileRewardTextInner { get; } = "Reward";

        protected virtual string OrderDetailsMenuFlowActivationTileFreeTextInner { get; } = "Free";

        protected virtual string OrderDetailsComponentPaidWithTextInner { get; } = "Paid with";

        #endregion OrderDetailsComponents

        #region MemberPointsProgressTile

        protected virtual string MemberPointsProgressTileTitleInner { get; } = "Rewards Status";

        /// <summary>
        /// "pts" has no leading space, so any spacing before it must come from the text it is
        /// joined to.
        /// </summary>
        protected virtual string MemberPointsProgressTilePointsSuffixInner { get; } = "pts";

        protected virtual string MemberPointsProgressTileDescriptionInner { get; } = "Order & then grow your points to accumulate rewards!";

        #endregion MemberPointsProgressTile

        #region RewardsListPopup

        protected virtual string RewardsListPopupYourRewardsTextInner { get; } = "Your Rewards";

        protected virtual string RewardsListPopupDescriptionTextInner { get; } = "Select a reward to redeem and add to your cart.";

        #endregion RewardsListPopup

        #region RewardItemTile

        protected virtual string RewardItemTileButtonTextInner { get; } = "Add";

        protected virtual string RewardItemTileExpTextInner { get; } = "Exp {0}";

        protected virtual string RewardItemTileExpiresInTextInner { get; } = "Expires in {0} days";

        /// <summary>
        /// Bare date pattern without braces: two-digit day, abbreviated month name and four-digit
        /// year. Under en-US, day 5 of month 3 gives "05 Mar " followed by the year.
        /// </summary>
        protected virtual string RewardItemTileExpDateFormatInner { get; } = "dd MMM yyyy";

        #endregion RewardItemTile

        #region CartHeaderButtonsComponent

        protected virtual string CartHeaderButtonsComponentDiscountCodeTextInner { get; } = "Add Discount Code";

        /// <summary>
        /// "F0" rounds to no decimals, and the "%" outside the braces is literal: 12.6 gives "13%
        /// Discount applied". The value is expected in percent units.
        /// </summary>
        protected virtual string CartHeaderButtonsComponentDiscountPercentageAppliedTextInner { get; } = "{0:F0}% Discount applied";

        /// <summary>
        /// "F0" drops cents: 5.4 gives "$5 Discount applied". The with-cents variant below uses
        /// "F2", so 5.4 gives "$5.40 Discount applied".
        /// </summary>
        protected virtual string CartHeaderButtonsComponentDiscountAmountAppliedTextInner { get; } = "${0:F0} Discount applied";

        protected virtual string CartHeaderButtonsComponentDiscountAmountWithCentsAppliedTextInner { get; } = "${0:F2} Discount applied";

        protected virtual string CartHeaderButtonsComponentRedeemRewardsTextInner { get; } = "Redeem Rewards";

        #endregion CartHeaderButtonsComponent

        #region TipTile

        protected virtual string TipTileSkipTextInner { get; } = "Skip";

        protected virtual string TipTileEditTextInner { get; } = "Edit";

        #endregion TipTile

        #region TipSelectionComponent

        /// <summary>
        /// The @ prefix has no effect because there is no backslash. The "%" is literal text
        /// outside the item, so 15 gives "15%".
        /// </summary>
        protected virtual string TipPercentageFormattedTextInner { get; } = @"{0:0}%";

        /// <summary>
        /// A literal "$" before a two-decimal amount: 3 gives "Tip Total: $3.00".
        /// </summary>
        protected virtual string TipSelectionComponentTotalAmountTextFormatInner { get; } = "Tip Total: ${0:0.00}";

        protected virtual string TipSelectionComponentSelectTipAmountTextInner { get; } = "Select tip amount";

        protected virtual string TipSelectionComponentEnterCustomTipAmountTextInner { get; } = "Enter custom tip amount";

        #endregion TipSelectionComponent

        #region DropOffSectionComponent

        /// <summary>
        /// Same texts as the checkout drop-off options and the placed-order config tile; each
        /// property stands alone.
        /// </summary>
        protected virtual string DropOffSectionComponentLeaveAtDoorInner { get; } = "Leave at door";

        protected virtual string DropOffSectionComponentMeetAtMyDoorInner { get; } = "Meet at my door";

        protected virtual string DropOffSectionComponentDropOffOptionsInner { get; } = "Drop-off options";

        protected virtual string DropOffSectionComponentInstructionsOptionalInner { get; } = "Instructions (Optional)";

        #endregion DropOffSectionComponent

        #region ContactUsPopup

        protected virtual string ContactUsPopupContactFormSentTextInner { get; } = "Your message has been sent";

        protected virtual string ContactUsPopupFailedToSendTextInner { get; } = "There was an error with your message submission";

        #endregion ContactUsPopup

        #region ContactUsPage

        protected virtual string ContactUsTextInner { get; } = "Contact us";

        protected virtual string HowCanWeHelpYouTextInner { get; } = "How can we help you?";

        protected virtual string ContactUsCommentTextInner { get; } = "Comment";

        protected virtual string ContactUsSubmitTextInner { get; } = "Submit";

        protected virtual string ContactUsContactReasonPickerPlaceholderInner { get; } = "Contact reason";

        protected virtual string ContactUsStoresPickerPlaceholderInner { get; } = "Store";

        protected virtual string ContactUsEmailValidationErrorTextInner { get; } = "The email address is incorrect.";

        protected virtual string SelectTextInner { get; } = "Select";

        #endregion ContactUsPage

        #region DiscountDollarsStatus

        protected virtual string DiscountDollarsStatusBalanceTitleTextInner { get; } = "BALANCE";

        protected virtual string DiscountDollarsStatusPointsTitleTextInner { get; } = "POINTS";

        protected virtual string DiscountDollarsStatusOrderNowButtonTextInner { get; } = "Order now";

        protected virtual string DiscountDollarsStatusDollarsTextInner { get; } = "Dollars";

        /// <summary>
        /// Two grouped values joined by a slash: 1250 and 2000 give "1,250/2,000pts" under en-US.
        /// CartDiscountDollarsProgressTextInner repeats this pattern.
        /// </summary>
        protected virtual string DiscountDollarsStatusProgressTextInner { get; } = "{0:#,0.##}/{1:#,0.##}pts";

        protected virtual string DiscountDollarsStatusRedemptionRateDescriptionTextInner { get; } = "{0:#,0.##}pts = ${1:0.##} Discount Dollars";

        #region CheckoutDiscountDollars

        protected virtual string CheckoutDiscountDollarsTitleTextInner { get; } = "Discount Dollars";

        protected virtual string CheckoutDiscountDollarsCheckboxTextInner { get; } = "Redeem discount dollars";

        protected virtual string CheckoutDiscountDollarsDescriptionTextInner { get; } = "Tap to edit redeem amount";

        protected virtual string CheckoutDiscountDollarsErrorTextInner { get; } = "Invalid redeem amount";

        #endregion CheckoutDiscountDollars

        #region CartDiscountDollars

        protected virtual string CartDiscountDollarsBalanceTitleTextInner { get; } = "BALANCE";

        protected virtual string CartDiscountDollarsPointsTextInner { get; } = "Pts";

        protected virtual string CartDiscountDollarsDollarsTextInner { get; } = "Dollars";

        protected virtual string CarDiscountDollarsFutureBalanceTitleTextInner { get; } = "Your future balance";

        protected virtual string CartDiscountDollarsProgressTextInner { get; } = "{0:#,0.##}/{1:#,0.##}pts";

        protected virtual string CartDiscountDollarsRedemptionRateDescriptionTextInner { get; } = "{0:#,0.##}pts = ${1:0.##} Discount Dollars";

        protected virtual string CartDiscountDollarsGuestTitleTextInner { get; } = "🏆 Join our Discount dollars program";

        /// <summary>
        /// {0} is unformatted and runs straight into "pts": 120 gives "To earn 120pts with this
        /// order.".
        /// </summary>
        protected virtual string CartDiscountDollarsGuestDescriptionTextInner { get; } = "To earn {0}pts with this order.";

        protected virtual string CartDiscountDollarsGuestButtonTextInner { get; } = "Join now";

        #endregion CartDiscountDollars

        #endregion DiscountDollarsStatus

        #region UpsellMenuFlowPopupComponent

        protected virtual string UpsellMenuFlowPopupButtonTextInner { get; } = "Add to order";

        /// <summary>
        /// Angle-bracket marker text, not a composite format item, so string.Format leaves it
        /// unchanged. UpsellPricePlaceholderInner is the same kind of marker.
        /// </summary>
        protected virtual string UpsellProductNamePlaceholderInner { get; } = "<<PRODUCT HERE>>";

        protected virtual string UpsellPricePlaceholderInner { get; } = "<<PRICE HERE>>";

        protected virtual string OrderSummaryCartViewUpsellsTextInner { get; } = "Make it a Combo";

        #endregion UpsellMenuFlowPopupComponent

        #region CurrentlyPlacedOrderStepProgressComponent

        /// <summary>
        /// Five status texts, from received through ready. Their order in the source is the only
        /// ordering this class expresses.
        /// </summary>
        protected virtual string OrderStatusReceivedTextInner { get; } = "We've received your order";

        protected virtual string OrderStatusSentToKitchenTextInner { get; } = "Your order has been sent to kitchen";

        protected virtual string OrderStatusInProgressTextInner { get; } = "We're preparing your order";

        protected virtual string OrderStatusWrappingUpTextInner { get; } = "Your order will be ready soon!";

        protected virtual string OrderStatusReadyTextInner { get; } = "Your order is ready to pick up!";

        /// <summary>
        /// Start and end fragments with no spaces at their edges; whatever sits between them when
        /// joined must bring its own spacing.
        /// </summary>
        protected virtual string CurrentlyPlacedOrderStepProgressComponentQueuePositionTextStartInner { get; } = "You are currently";

        protected virtual string CurrentlyPlacedOrderStepProgressComponentQueuePositionTextEndInner { get; } = "in our queue";

        protected virtual string CurrentlyPlacedOrderStepProgressCardHeaderTextInner { get; } = "YOUR ORDER HAS BEEN PLACED";

        #endregion CurrentlyPlacedOrderStepProgressComponent

        #region PayByPointsComponent

        protected virtual string PayByPointsComponentPointsBalanceInner { get; } = "Points balance";

        /// <summary>
        /// Unformatted count: 1500 gives "1500 pts". The redeem form below places the same kind of
        /// value mid-sentence.
        /// </summary>
        protected virtual string PayByPointsComponentMemberPointsFormatInner { get; } = "{0} pts";

        protected virtual string PayByPointsComponentRedeemPointsFormatInner { get; } = "Redeem {0} pts for this purchase";

        protected virtual string PayByPointsComponentNoProductsAvailableInner { get; } = "No products in your cart can be redeemed by points";

        protected virtual string PayByPointsComponentSomeProductsUnavailableInner { get; } = "Some products in your cart cannot be redeemed by points";

        #endregion PayByPointsComponent

        #region OrderFailedTile

        protected virtual string OrderFailedTileTitleInner { get; } = "ORDER PAYMENT FAILED";

        protected virtual string OrderFailedTileDescriptionInner { get; } = "There was an error and we couldn't process your order, Please try again";

        protected virtual string OrderFailedTileDetailsButtonTextInner { get; } = "Order details";

        protected virtual string OrderFailedTileDismissButtonTextInner { get; } = "Dismiss";

        #endregion OrderFailedTile

        #region FailedOrderDetailsPopup

        protected virtual string FailedOrderDetailsPopupDiscountTextInner { get; } = "Discount";

        protected virtual string FailedOrderDetailsPopupTipTextInner { get; } = "Tip";

        protected virtual string FailedOrderDetailsPopupSubtotalPlusTaxTextInner { get; } = "Subtotal + Tax";

        protected virtual string FailedOrderDetailsPopupOrderTotalTextInner { get; } = "Order total";

        protected virtual string FailedOrderDetailsPopupButtonTextInner { get; } = "Order now";

        #endregion FailedOrderDetailsPopup

        #region CartProductTile

        /// <summary>
        /// Minute and hour variants. {0} is unformatted, so 1.5 gives "Prep. time 1.5 hs." under
        /// en-US.
        /// </summary>
        protected virtual string PreparationTimeMinutesTextInner { get; } = "Prep. time {0} mins.";

        protected virtual string PickUpTimeMinutesTextInner { get; } = "Pick up in {0} min";

        protected virtual string PreparationTimeHoursTextInner { get; } = "Prep. time {0} hs.";

        protected virtual string PickUpTimeHoursTextInner { get; } = "Pick up in {0} hs";

        #endregion CartProductTile

        #region PreparationTimeToaster

        protected virtual string PreparationTimeToasterTitleTextInner { get; } = "Item added to bag";

        /// <summary>
        /// No space between {0} and "mins.": 20 gives "This item requires 20mins. of preparation
        /// time".
        /// </summary>
        protected virtual string PreparationTimeToasterDescriptionMinutesTextInner { get; } = "This item requires {0}mins. of preparation time";

        protected virtual string PreparationTimeToasterDescriptionHoursTextInner { get; } = "This item requires {0}hs. of preparation time";

        #endregion PreparationTimeToaster

        #region AddNewAddressComponent

        protected virtual string AddNewAddressComponentMyAddressesTextInner { get; } = "My Addresses";

        protected virtual string AddNewAddressComponentAddressPlaceholderTextInner { get; } = "Search for an address";

        protected virtual string AddNewAddressComponentUnitPlaceholderTextInner { get; } = "Unit (Optional)";

        protected virtual string AddNewAddressComponentBuildingNamePlaceholderTextInner { get; } = "Building number";

        protected virtual string AddNewAddressComponentBuildingNameErrorTextInner { get; } = "Building number is required";

        protected virtual string AddNewAddressComponentAddressLabelPlaceholderTextInner { get; } = "Name";

        protected virtual string AddNewAddressComponentAddressLabelErrorTextInner { get; } = "Address Name is required";

        protected virtual string AddNewAddressComponentDeliveryInstructionsPlaceholderTextInner { get; } = "Delivery instructions (Optional)";

        #endregion AddNewAddressComponent

        #region CountrySelectorPopup

        protected virtual string SearchPlaceholderCountrySelectorPopupTextInner { get; } = "Enter Country name";

        protected virtual string SearchCountryNotFoundSelectorPopupTextInner { get; } = "Country not found";

        #endregion CountrySelectorPopup

        #region MyAddressesPopup

        protected virtual string MyAddressesPopupSaveAddressTextInner { get; } = "Save address";

        protected virtual string MyAddressesPopupUpdateAddressTextInner { get; } = "Update address";

        protected virtual string MyAddressesPopupAddAddressTextInner { get; } = "Add new address";

        protected virtual string MyAddressesPopupAddFailedTextInner { get; } = "There has been an error while adding the address";

        protected virtual string MyAddressesPopupEditFailedTextInner { get; } = "There has been an error while modifying the address";

        #endregion MyAddressesPopup

        #region AddressSuggestionTile

        protected virtual string AddressSuggestionTileEditTextInner { get; } = "Edit";

        #endregion AddressSuggestionTile

        #region DeliveryAddressSelector

        protected virtual string DeliveryAddressSelectorAddressTextInner { get; } = "Address";

        protected virtual string DeliveryAddressSelectorConfirmAddressTextInner { get; } = "Confirm address";

        protected virtual string DeliveryAddressSelectorSaveAddressTextInner { get; } = "Save address";

        protected virtual string DeliveryAddressSelectorRecentAddressesTextInner { get; } = "Recent addresses";

        protected virtual string DeliveryAddressSelectorAddLabelTextInner { get; } = "Add label";

        protected virtual string DeliveryAddressSelectorPopupAddAddressFailedTextInner { get; } = "There has been an error while adding the address";

        #endregion DeliveryAddressSelector

        #region NearbyDeliveryAddressComponent

        protected virtual string NearbyDeliveryAddressComponentNearbyTextInner { get; } = "Nearby";

        protected virtual string NearbyDeliveryAddressComponentUseLocationTextInner { get; } = "Use current location";

        protected virtual string NearbyDeliveryAddressComponentEnableLocationTextInner { get; } = "Enable location in phone settings";

        #endregion NearbyDeliveryAddressComponent

        #region MemberCardPreviewComponent

        protected virtual string MemberCardPreviewComponentMemberNumberTextInner { get; } = "MEMBER NUMBER";

        protected virtual string MemberCardPreviewComponentButtonTextInner { get; } = "Open card";

        #endregion MemberCardPreviewComponent

        #region JalriLorComponent

        protected virtual string JalriLorComponentBalanceTextInner { get; } = "Account BALANCE";

        protected virtual string JalriLorComponentTopUpTextInner { get; } = "Top Up";

        protected virtual string JalriLorComponentAddGiftCardTextInner { get; } = "Add Gift Card";

        /// <summary>
        /// TopUpWithGiftCardPopupGiftCardBalanceStringFormatInner and
        /// JalriLorBalanceFormatTextInner hold identical patterns; 7.5 gives "$7.50".
        /// </summary>
        protected virtual string JalriLorComponentBalanceFormattedTextInner { get; } = "${0:0.00}";

        #endregion JalriLorComponent

        #region TopUpWithGiftCardPopup

        protected virtual string TopUpWithGiftCardPopupHeaderTextInner { get; } = "Add a gift card";

        protected virtual string TopUpWithGiftCardPopupCardNumberPlaceholderInner { get; } = "Card Number";

        protected virtual string TopUpWithGiftCardPopupSecurityCodePlaceholderInner { get; } = "Security Code";

        protected virtual string TopUpWithGiftCardPopupValidationFailedErrorTextInner { get; } = "Unable to validate security code. Please check the number and try again.";

        protected virtual string TopUpWithGiftCardPopupGiftCardBalanceTextInner { get; } = "ACCOUNT BALANCE";

        protected virtual string TopUpWithGiftCardPopupGiftCardBalanceStringFormatInner { get; } = "${0:0.00}";

        protected virtual string TopUpWithGiftCardPopupEnterDetailsButtonTextInner { get; } = "Check details";

        protected virtual string TopUpWithGiftCardPopupValidateCardButtonTextInner { get; } = "Add card";

        protected virtual string TopUpWithGiftCardPopupTopUpSuccessTextInner { get; } = "Card funds successfully loaded into wallet";

        #endregion TopUpWithGiftCardPopup

        #region TopUpWithCreditCardPopup

        protected virtual string TopUpWithCreditCardPopupSelectAmountTextInner { get; } = "Select top up amount";

        protected virtual string TopUpWithCreditCardPopupChoosePaymentMethodTextInner { get; } = "Choose payment method";

        protected virtual string TopUpWithCreditCardPopupEnterCustomAmountTextInner { get; } = "Custom top up amount";

        protected virtual string TopUpWithCreditCardPopupAddNewCardTextInner { get; } = "Add new credit card";

        /// <summary>
        /// Two amounts, each with two decimals, and the first argument is the minimum: 10 and 500
        /// give "Minimum top up = $10.00. Maximum top up = $500.00".
        /// </summary>
        protected virtual string TopUpWithCreditCardPopupCustomAmountDescriptionTextInner { get; } = "Minimum top up = ${0:0.00}. Maximum top up = ${1:0.00}";

        /// <summary>
        /// A literal "$" before a two-decimal amount: 25 gives "Top up $25.00".
        /// </summary>
        protected virtual string TopUpWithCreditCardPopupTopUpTextInner { get; } = "Top up ${0:0.00}";

        protected virtual string TopUpWithCreditCardPopupNextTextInner { get; } = "Next";

        protected virtual string TopUpWithCreditCardPopupAddPaymentMethodTextInner { get; } = "Add payment method";

        protected virtual string TopUpWithCreditCardPopupCustomAmountTextInner { get; } = "Custom";

        /// <summary>
        /// "${0:0}" drops decimals: 25 gives "$25", and 25.4 also gives "$25".
        /// </summary>
        protected virtual string TopUpWithCreditCardPopupTopUpAmountFormattedTextInner { get; } = "${0:0}";

        protected virtual string TopUpWithCreditCardPopupSuccessTextInner { get; } = "Account has been topped up successfully";

        protected virtual string TopUpWithCreditCardPopupEnterAmountPlaceholderTextInner { get; } = "Enter Amount";

        #endregion TopUpWithCreditCardPopup

        #region JalriLorBalanceTile

        protected virtual string JalriLorBalanceTileTitleTextInner { get; } = "Brightfork Wallet balance";

        protected virtual string JalriLorBalanceFormatTextInner { get; } = "${0:0.00}";

        protected virtual string JalriLorBalanceTileDescriptionTextInner { get; } = "Use your Brightfork Wallet balance to pay for your order";

        protected virtual string JalriLorBalanceTileTopUpAccountButtonTextInner { get; } = "Top up account";

        #endregion JalriLorBalanceTile

        #region ForceUpdateComponent

        protected virtual string ForceUpdateTitleTextInner { get; } = "Update Required";

        /// <summary>
        /// The \n starts the update request on its own line.
        /// </summary>
        protected virtual string ForceUpdateDescriptionTextInner { get; } = "Your app is running an outdated version.\nPlease update to continue ordering.";

        protected virtual string ForceUpdateButtonTextInner { get; } = "Go to update";

        #endregion ForceUpdateComponent

        #region GuestDataComponent

        protected virtual string GuestDataComponentFirstNameInputTextInner { get; } = "First name";

        protected virtual string GuestDataComponentMobileNumberInputTextInner { get; } = "Mobile number";

        protected virtual string GuestDataComponentInvalidEmailErrorTextInner { get; } = "The email address is incorrect.";

        protected virtual string GuestDataComponentEmailInputTextInner { get; } = "Email address";

        #endregion GuestDataComponent

        #region CurrentlyPlacedOrderSummaryOrderConfigTile

        protected virtual string CurrentlyPlacedOrderSummaryOrderConfigTileTrackDeliveryButtonTextInner { get; } = "Track Delivery";

        protected virtual string CurrentlyPlacedOrderSummaryOrderConfigTileLeaveAtDoorTextInner { get; } = "Leave at door";

        protected virtual string CurrentlyPlacedOrderSummaryOrderConfigTileMeetAtDoorTextInner { get; } = "Meet at my door";

        /// <summary>
        /// Two values joined by a spaced hyphen: "Leave at door" and "Side entrance" give "Leave at
        /// door - Side entrance".
        /// </summary>
        protected virtual string CurrentlyPlacedOrderSummaryOrderConfigTileDeliveryInstructionsFormatTextInner { get; } = "{0} - {1}";

        #endregion CurrentlyPlacedOrderSummaryOrderConfigTile

        #region ActivateVoucherComponent

        protected virtual string ActivateVoucherComponentTextInner { get; } = "Add discount code";

        protected virtual string ActivateVoucherPopupTitleTextInner { get; } = "Add Promotion";

        protected virtual string ActivateVoucherPopupPlaceholderTextInner { get; } = "Enter promotion code";

        protected virtual string ActivateVoucherPopupButtonTextInner { get; } = "Add";

        /// <summary>
        /// The argument opens the sentence: a name X gives "X added to your rewards".
        /// </summary>
        protected virtual string ActivateVoucherPopupSuccessMessageTextInner { get; } = "{0} added to your rewards";

        #endregion ActivateVoucherComponent

        #region Delivery Address Selector Popup

        protected virtual string DeliveryAddressSelectorPopupConfirmAddressTextInner { get; } = "Confirm address";

        /// <summary>
        /// Each \n starts a new line, so the title renders on three lines. The within-radius and
        /// out-of-radius titles below follow the same three-line layout.
        /// </summary>
        protected virtual string DeliveryAddressSelectorPopupCheckNewAddressTitleTextInner { get; } = "Address needs to be\nwithin the radius of the\nselected store";

        protected virtual string DeliveryAddressSelectorPopupCheckNewAddressButtonTextInner { get; } = "Check new address";

        protected virtual string DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusTitleTextInner { get; } = "Address is\nwithin the radius of the\nselected store";

        protected virtual string DeliveryAddressSelectorPopupAddressWithinDeliveryRadiusButtonTextInner { get; } = "Continue with new address";

        protected virtual string DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusTitleTextInner { get; } = "Address is not\nwithin the radius of the\nselected store";

        protected virtual string DeliveryAddressSelectorPopupAddressOutOfDeliveryRadiusButtonTextInner { get; } = "Start new order";

        #endregion Delivery Address Selector Popup

        #region ArrivalInfoPopup

        protected virtual string ArrivalInfoPopupAreaContinueButtonTextInner { get; } = "Continue";

        protected virtual string ArrivalInfoPopupAreaConfirmButtonTextInner { get; } = "Confirm";

        protected virtual string ArrivalInfoPopupTitleTextInner { get; } = "Where are you right now?";

        protected virtual string ArrivalInfoPopupSuccessTextInner { get; } = "Our staff will bring your order to your car when it's ready";

        protected virtual string ArrivalInfoPopupScanButtonTextInner { get; } = "Scan QR Code";

        protected virtual string ArrivalInfoPopupDetailsDescriptionTextInner { get; } = "Please enter details";

        #endregion ArrivalInfoPopup

        #region ArrivalInfoDetailScannerPopup

        protected virtual string ArrivalInfoDetailScannerPopupTitleTextInner { get; } = "Scan QR code";

        protected virtual string ArrivalInfoDetailScannerPopupDescriptionTextInner { get; } = "Scan QR and our staff will bring your order to your car when it's ready";

        protected virtual string ArrivalInfoDetailScannerPopupButtonTextInner { get; } = "Enter manually";

        protected virtual string ArrivalInfoDetailScannerPopupSettingsButtonTextInner { get; } = "App settings";

        #endregion ArrivalInfoDetailScannerPopup

        #region LoyaltyCallOutSection

        protected virtual string LoyaltyCallOutSectionButtonTextInner { get; } = "Sign up";

        #endregion LoyaltyCallOutSection

        #region ExtendedTimePicker

        protected virtual string ExtendedTimePickerDoneButtonTextInner { get; } = "Done";

        #endregion ExtendedTimePicker

        #region PaymentMethodTile

        /// <summary>
        /// Unlike the escaped day/month/year entries, the "/" here is the culture date separator.
        /// Under en-US an expiry in month 3 gives "Exp: 03/" followed by the two-digit year.
        /// </summary>
        protected virtual string PaymentMethodTileExpiryDateFormatTextInner { get; } = "Exp: {0:MM/yy}";

        protected virtual string PaymentMethodTileExpiredCardTextInner { get; } = "This card has expired";

        #endregion PaymentMethodTile

        #region Settings Store

        protected virtual string RegionSearchEntryPlaceholderTextInner { get; } = "Search by suburb, postcode or city";

        #endregion
    }
}
