using System.Linq;
using ApiService.DTO.Enums;
using static BusinessLogic.Interfaces.Constants;

namespace BusinessLogic.Interfaces.Extensions
{
  /// <summary>
  /// Checks on a card number as typed: its network and its check digit.
  /// </summary>
  public static class CreditCardNumberExtensions
  {
    /// <summary>
    /// The network the number's prefix belongs to; Unknown when no network matches.
    /// </summary>
    public static CreditCardType GetCreditCardType(this string cardNumber)
    {
      if (string.IsNullOrEmpty(cardNumber))
      {
        return CreditCardType.Unknown;
      }

      if (CreditCardRegexMasks.VisaRegex.IsMatch(cardNumber))
      {
        return CreditCardType.Visa;
      }

      if (CreditCardRegexMasks.MasterCardRegex.IsMatch(cardNumber))
      {
        return CreditCardType.MasterCard;
      }

      if (CreditCardRegexMasks.AmericanExpressRegex.IsMatch(cardNumber))
      {
        return CreditCardType.AmericanExpress;
      }

      if (CreditCardRegexMasks.DinersClubRegex.IsMatch(cardNumber))
      {
        return CreditCardType.DinersClub;
      }

      if (CreditCardRegexMasks.DiscoverRegex.IsMatch(cardNumber))
      {
        return CreditCardType.Discover;
      }

      return CreditCardRegexMasks.JcbRegex.IsMatch(cardNumber) ? CreditCardType.JCB : CreditCardType.Unknown;
    }

    /// <summary>
    /// The Luhn check: from the right, every second digit is doubled (less 9 when above 9) and the
    /// sum of all digits must end in 0. Anything but digits fails.
    /// </summary>
    public static bool ValidateCheckDigit(this string cardNumber)
    {
      if (string.IsNullOrEmpty(cardNumber) || !cardNumber.All(char.IsAsciiDigit))
      {
        return false;
      }

      var sum = 0;
      var isSecond = false;
      for (var index = cardNumber.Length - 1; index >= 0; index--)
      {
        var digit = cardNumber[index] - '0';
        if (isSecond)
        {
          digit *= 2;
          if (digit > 9)
          {
            digit -= 9;
          }
        }

        sum += digit;
        isSecond = !isSecond;
      }

      return sum % 10 == 0;
    }
  }
}
