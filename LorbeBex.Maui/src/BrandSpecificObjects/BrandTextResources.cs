/*
 * Provides the brand's user-facing English strings by overriding protected string properties of
 * TextResources, each fixed at construction through a get-only auto-property initializer. Most
 * values are literals written in place, while one private constant, MemberOffers, feeds two
 * properties so that they change together. Several strings name the brand directly, and one
 * carries a {0} format placeholder, so the text is specific to this brand rather than generic.
 */
using System.Linq;
using SolbeLio.CoreModule.Resources;

namespace LorbeBex.Maui.BrandSpecificObjects
{
    public sealed class BrandTextResources : TextResources
    {
        protected override string HomePageOpenCardTextInner { get; } = "Scan QR code";

        protected override string HomePageGuestWelcomeTextInner { get; } = "Welcome to IxdaDor";

        /// <summary>
        /// {0} is a composite format item: if this text is passed to string.Format with a member's
        /// name, say X, the result is "Welcome back, X". Formatting it with no argument throws a
        /// FormatException, and showing it unformatted leaves the braces visible.
        /// </summary>
        protected override string HomePageMemberWelcomeTextInner { get; } = "Welcome back, {0}";

        /// <summary>
        /// Shared title text that both HomePageWhatsNewContainerTitleTextInner and
        /// AllPromotionsPageTitleLabelTextInner read, so editing this one constant changes both
        /// properties at once.
        /// </summary>
        private const string MemberOffers = "Member Offers";


        /// <summary>
        /// Reads the constant rather than a literal, so this title stays identical to the
        /// all-promotions title further down.
        /// </summary>
        protected override string HomePageWhatsNewContainerTitleTextInner { get; } = MemberOffers;

        protected override string TurnOnNotificationsDescriptionTextInner { get; } = "Never miss out on exclusive deals and delicious offers!";

        protected override string LogOutDescriptionTextInner { get; } = "Are you sure you want to log out?";

        protected override string LogOutTitleTextInner { get; } = "Confirm log out";

        protected override string RemovePaymentMethodTitleTextInner { get; } = "Remove payment method";

        protected override string SignUpDescriptionLabelTextInner { get; } = "Sign up to receive exclusive deals, save your favourites, and reorder with just a few clicks.";

        protected override string SignUpMobileNumberExistErrorTextInner { get; } = "Looks like that mobile number is already in use. Select login or use a different number.";
        /// <summary>
        /// The value ends with a space, which is part of the returned text; the email error three
        /// lines below ends the same way.
        /// </summary>
        protected override string SignUpMobileNumberNotValidErrorTextInner { get; } = "Invalid mobile number. Please check and try again ";
        protected override string SignUpVerificationCodeErrorTextInner { get; } = "Invalid code. Please check and try again";
        protected override string SignUpEmailExistErrorTextInner { get; } = "This email has already been registered. Please use a different email address or proceed to log in.";
        protected override string SignUpEmailNotValidErrorTextInner { get; } = "This doesn't appear to be a valid email address. ";
        protected override string ReceivePromoHeaderLabelTextInner { get; } = "Yes, I want the latest from IxdaDor";
        protected override string ReceivePromoDescriptionLabelTextInner { get; } = "Be the first to know about latest IxdaDor news, exclusive deals, delicious offers and more!";
        protected override string BirthdayPickerHintTextInner { get; } = "To earn birthday rewards";
        /// <summary>
        /// The same literal is repeated for ProfilePageLegalListElementTextInner. Because the two
        /// are separate literals, changing one leaves the other as it is.
        /// </summary>
        protected override string ProgramTermsLinkButtonTextInner { get; } = "Terms & Conditions";
        protected override string ApplicationTermsLinkButtonTextInner { get; } = "Privacy Statement";
        protected override string TermsOfUseDescriptionLabelTextInner { get; } = "I accept the IxdaDor Rewards Terms and Conditions and accept the Privacy Policy.";
        protected override string MobileNumberValidHintTextInner { get; } = "We just need to verify your number. Hit verify and we will send you a text with a code";
        protected override string VerificationCodeHintTextTextInner { get; } = "Didn't receive a code? Hit resend and we will send a new one.";
        protected override string RegistrationSuccessfulPopupUserEmailLabelTextInner { get; } = "We have sent you a confirmation email. Once you have verified your email your registration will be complete.";
        protected override string RegistrationSuccessfulPopupResendButtonTextInner { get; } = "Resend";
        protected override string ChangeEmailPopupDescriptionLabelTextInner { get; } = "The current email address we are sending to is listed below. If this is incorrect, please re enter it.";
        protected override string LogInMobileNumberNotFoundErrorTextInner { get; } = "That number doesn't belong to any IxdaDor App member. Please use a different number or sign up now";
        protected override string NotCompleteMobileNumberValidationErrorTextInner { get; } = "Mobile number is not valid. Please check the number and try again";
        protected override string PasswordIncorrectErrorTextInner { get; } = "Looks like your password may be wrong. Try re entering your password or use a different combination.";
        protected override string ForgotPasswordPopupDescriptionLabelTextInner { get; } = "Please enter your email address so we can send you the instructions to reset your password.";
        protected override string EmailSentPopupUserEmailLabelTextInner { get; } = "We have sent you an email to reset your password. Once you have reset your password, log back into the app.";
        protected override string DeleteAccountPopupDescriptionLabelTextInner { get; } = "Are you sure you want to delete your account?";
        /// <summary>
        /// The emoji is a single character outside the Basic Multilingual Plane, stored as a
        /// surrogate pair in UTF-16, so it counts as two chars in Length.
        /// </summary>
        protected override string DeleteAccountPopupAccountDeletedDescriptionLabelTextInner { get; } = "Sorry to see you go 😢 We are going to miss you!";
        protected override string PastOrdersPopupNoOrdersTitleLabelTextInner { get; } = "Looks like you don't have any past orders yet.";
        /// <summary>
        /// The apostrophe here is the typographic ’ character, not the straight ' used in the other
        /// strings, so any exact text comparison has to use the same character.
        /// </summary>
        protected override string NoLocationsFoundTextInner { get; } = "We can’t find any nearby stores. Please try searching a different city or suburb or removing filters";
        protected override string LocationServicesDisabledTextInner { get; } = "Enable your device location services in settings to easily locate IxdaDor Stores near you";
        protected override string NoFavouriteStoresTextInner { get; } = "You haven't set a favourite store yet. Select your favourite IxdaDor store and it will be displayed here";
        protected override string UserNotLoggedInReasonTextInner { get; } = "Log in to set or view your favourite stores";
        protected override string CartEmptyViewTextInner { get; } = "Add your favourite IxdaDor fix to your bag and it will be displayed here";
        protected override string CheckoutAsGuestDescriptionTextInner { get; } = "Don't miss out, log in or sign up today to enjoy exclusive member benefits.";
        protected override string AddPromoCodePopupUserFriendlyErrorTextInner { get; } = "The code is invalid";
        /// <summary>
        /// The redeemed and expired properties return equal strings, so the text alone cannot tell
        /// those two cases apart. An invalid code has its own wording.
        /// </summary>
        protected override string AddPromoCodePopupUserFriendlyRedeemedTextInner { get; } = "The code is not available";
        protected override string AddPromoCodePopupUserFriendlyExpiredTextInner { get; } = "The code is not available";
        protected override string MemberCardScanBarcodeTextInner { get; } = "Scan your QR code for rewards & offers";
        protected override string ProfileNotLoggedInComponentDescriptionLabelTextInner { get; } = "Sign up to receive exclusive deals, save your favourites, and reorder with just a few clicks";
        /// <summary>
        /// The skip-button property returns "Next", so the displayed word differs from the property
        /// name; the property name, not the text, identifies the slot.
        /// </summary>
        protected override string OnboardingStepsViewButtonSkipTextInner { get; } = "Next";
        protected override string ProfilePageLegalListElementTextInner { get; } = "Terms & Conditions";
        protected override string ProfilePageMyPermissionsListElementTextInner { get; } = "Permissions";
        /// <summary>
        /// Reads the same MemberOffers constant as the home page container title above, so the two
        /// always match.
        /// </summary>
        protected override string AllPromotionsPageTitleLabelTextInner { get; } = MemberOffers;
        protected override string OrderPageFavoritesTitleLabelTextInner { get; } = "Your favourites";
    }
}
