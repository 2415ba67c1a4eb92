/*
 * Maps a CreditCardType to a logo loaded from this assembly's embedded resources, and to a display
 * name. The assembly is looked up once and cached in a static field shared by all calls.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions;

using System.Reflection;
using ApiService.DTO.Enums;
using global::Xamarin.Forms;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Mvvm.Tools;

public static class CreditCardTypeExtensions
{
    /// <summary>
    /// Filled lazily on the first logo lookup. It is not synchronized, so concurrent first calls
    /// may each look up the same assembly.
    /// </summary>
    private static Assembly _localAssembly;

    #region Public Static Methods

    public static ImageSource ToImageSource(this CreditCardType creditCardType)
    {
        // Only these eight types have a logo, and any other value maps to an empty resource name.
        var resourceName = creditCardType switch
        {
            CreditCardType.Visa => "VisaLogo.png",
            CreditCardType.MasterCard => "MasterCardLogo.png",
            CreditCardType.Amex => "AmexLogo.png",
            CreditCardType.DinersClub => "DinersClubLogo.png",
            CreditCardType.Discover => "DiscoverLogo.png",
            CreditCardType.jcb => "JcbLogo.png",
            CreditCardType.ApplePay => "ApplePay.png",
            CreditCardType.GooglePay => "GooglePay.png",
            _ => string.Empty,
        };

        if (string.IsNullOrEmpty(resourceName))
        {
            // Unknown types return early without loading the assembly, and the empty string goes
            // through ImageSource's implicit conversion from string.
            return string.Empty;
        }

        if (_localAssembly == null)
        {
            _localAssembly = Assembly.GetAssembly(typeof(CreditCardTypeExtensions));
        }

        // The file name must match an embedded resource in this assembly for the stream lookup to
        // find it.
        return ImageTools.GetImageStreamFromEmbeddedResource(resourceName, _localAssembly).ToStreamImageSource();
    }

    public static string ToName(this CreditCardType creditCardType)
    {
        // Types without a custom name fall back to the enum member name, so Visa shows as "Visa"
        // and jcb as "jcb".
        return creditCardType switch
        {
            CreditCardType.MasterCard => "Mastercard",
            CreditCardType.Amex => "AMEX",
            CreditCardType.DinersClub => "Diners Club",
            CreditCardType.ApplePay => "Apple Pay",
            CreditCardType.GooglePay => "Google Pay",
            _ => creditCardType.ToString(),
        };
    }

    #endregion
}
