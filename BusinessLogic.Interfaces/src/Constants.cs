using System.Text.RegularExpressions;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Constants shared by the business logic and the screens.
  /// </summary>
  public static class Constants
  {
    /// <summary>
    /// Card number prefixes (issuer identification numbers) of each card network; they match as
    /// soon as enough leading digits are typed.
    /// </summary>
    public static class CreditCardRegexMasks
    {
      public static readonly Regex VisaRegex = new("^4");
      public static readonly Regex MasterCardRegex = new("^(5[1-5]|222[1-9]|22[3-9]|2[3-6]|27[01]|2720)");
      public static readonly Regex AmericanExpressRegex = new("^3[47]");
      public static readonly Regex DinersClubRegex = new("^3(0[0-5]|[689])");
      public static readonly Regex DiscoverRegex = new("^6(011|5|4[4-9]|22)");
      public static readonly Regex JcbRegex = new("^35(2[89]|[3-8])");
    }
  }
}
