/*
 * Maps card and wallet types to a logo image and to a display name; the credit card converters use
 * both.
 */
using ApiService.DTO.Enums;

namespace SolbeLio.Maui.CoreModule.Extensions;

public static class CreditCardTypeExtensions
{
    public static ImageSource ToImageSource(this CreditCardType creditCardType)
    {
        // Any type without a listed file name maps to an empty string.
        var imageFileName = creditCardType switch
        {
            CreditCardType.Visa => "visa_logo.png",
            CreditCardType.MasterCard => "master_card_logo.png",
            CreditCardType.AmericanExpress => "amex_logo.png",
            CreditCardType.DinersClub => "diners_club_logo.png",
            CreditCardType.Discover => "discover_logo.png",
            CreditCardType.JCB => "jcb_logo.png",
            CreditCardType.ApplePay => "apple_pay.png",
            CreditCardType.GooglePay => "google_pay.png",
            _ => string.Empty
        };

        // With no file name, the empty string is implicitly converted to an ImageSource, and no
        // file is loaded.
        return !string.IsNullOrEmpty(imageFileName)
            ? ImageSource.FromFile(imageFileName)
            : (ImageSource)string.Empty;
    }

    public static string ToName(this CreditCardType creditCardType)
    {
        // Only five types get custom names. All others use the enum member name, so Visa gives
        // "Visa" and JCB gives "JCB".
        return creditCardType switch
        {
            CreditCardType.MasterCard => "Mastercard",
            CreditCardType.AmericanExpress => "AMEX",
            CreditCardType.DinersClub => "Diners Club",
            CreditCardType.ApplePay => "Apple Pay",
            CreditCardType.GooglePay => "Google Pay",
            _ => creditCardType.ToString()
        };
    }
}
