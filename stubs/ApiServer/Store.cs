// Stand-in for the backend's data: the seed read from seed.json, plus members, tokens, orders, payments and gateway tokens kept in memory.
using System.Globalization;
using System.Security.Cryptography;
using ApiService.DTO.AddressProvider;
using ApiService.DTO.Auth;
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.Location;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Member;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>An answer other than success: the status code and a message for the body.</summary>
public sealed class ApiError(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}

/// <summary>One page of a list, the shape of the app's PaginatedList.</summary>
public sealed record Page<T>(int PageNo, int PageSize, IEnumerable<T> Items);

public sealed class Seed
{
    public string ApiVersion { get; set; } = "";
    public int AccessTokenMinutes { get; set; }
    public decimal TaxRate { get; set; }
    public decimal PointsPerDollar { get; set; }
    public decimal PointValue { get; set; }
    public LoyaltyAppModel LoyaltyApp { get; set; } = null!;
    public MemberSignUpPolicyModel SignUpPolicy { get; set; } = null!;
    public List<MemberTierModel> Tiers { get; set; } = [];
    public List<LoyaltyAppContactFormReasonModel> ContactReasons { get; set; } = [];
    public List<LoyaltyAppIntroductionPageModel> IntroductionPages { get; set; } = [];
    public List<LoyaltyAppPromotionModel> Promotions { get; set; } = [];
    public List<LoyaltyAppVirtualBrandModel> VirtualBrands { get; set; } = [];
    public List<OrderType> OrderTypes { get; set; } = [];
    public List<LocationSeed> Locations { get; set; } = [];
    public Dictionary<int, string> Categories { get; set; } = [];
    public List<ProductSeed> Products { get; set; } = [];
    public List<MenuFlowDetailsModel> MenuFlows { get; set; } = [];
    public List<MenuSeed> Menus { get; set; } = [];
    public List<RewardSeed> Rewards { get; set; } = [];
    public List<ProgramSeed> LoyaltyPrograms { get; set; } = [];
    public List<GiftCardSeed> GiftCards { get; set; } = [];
    public List<AddressSuggestionResponse> Addresses { get; set; } = [];
    public List<CustomerSurveyModel> Surveys { get; set; } = [];
    /// <summary>Image addresses by kind ("location", "Products", ...) and id.</summary>
    public Dictionary<string, Dictionary<string, string>> Images { get; set; } = [];
    /// <summary>Dietary tags (vegetarian, dairy free...) and the products that carry each.</summary>
    public List<DietaryTagSeed> DietaryTags { get; set; } = [];
}

public sealed class DietaryTagSeed
{
    public long Id { get; set; }
    public string Name { get; set; } = "";
    public string CustomerFriendlyIconText { get; set; } = "";
    public List<long> ProductIds { get; set; } = [];
}

public sealed class LocationSeed
{
    public OnlineOrderingLocationModel Info { get; set; } = null!;
    public List<HoursSeed> Hours { get; set; } = [];
    public List<int> OrderTypeIds { get; set; } = [];
    public List<int> MenuIds { get; set; } = [];
}

public sealed class HoursSeed
{
    public List<DayOfWeek> Days { get; set; } = [];
    public TimeSpan Open { get; set; }
    public TimeSpan Close { get; set; }
}

public sealed class ProductSeed
{
    public long ProductId { get; set; }
    public long Plu { get; set; }
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public string? Information { get; set; }
    public decimal Price { get; set; }
    public int CategoryId { get; set; }
    public decimal? Kilojoules { get; set; }
    public double StockQuantity { get; set; }
    public int? UpsellMenuFlowId { get; set; }
    public List<ProductSizeOption> Sizes { get; set; } = [];
    public List<ProductRecipeDefaultIngredientModel> DefaultIngredients { get; set; } = [];
    public List<ProductRecipeOptionalIngredientGroupModel> OptionalGroups { get; set; } = [];
}

public sealed class MenuSeed
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public ScheduleDay DayOfWeek { get; set; }
    public TimeSpan? StartTime { get; set; }
    public TimeSpan? EndTime { get; set; }
    public List<MenuPageSeed> Pages { get; set; } = [];
}

public sealed class MenuPageSeed
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public int DisplayIndex { get; set; }
    /// <summary>The page this one is a category of; the app lists a top page's categories.</summary>
    public int? ParentPageId { get; set; }
    public List<long> ProductIds { get; set; } = [];
    public List<int> MenuFlowIds { get; set; } = [];
}

/// <summary>
/// A reward the app can hand out. Kind: Product, MenuFlow, ItemDiscount or SaleDiscount. Trigger: SignUp
/// (issued to each new member), Points (issued for every PointsRequired lifetime points), Program (issued by
/// a loyalty program), Voucher (activated with Code) or PromoCode (a code applied to one order).
/// </summary>
public sealed class RewardSeed
{
    public string Id { get; set; } = "";
    public string Kind { get; set; } = "";
    public string Trigger { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public decimal PointsRequired { get; set; }
    public string? Code { get; set; }
    public long? ProductId { get; set; }
    public int? MenuFlowId { get; set; }
    public RewardDiscountType DiscountType { get; set; } = RewardDiscountType.None;
    public decimal DiscountValue { get; set; }
    public int DaysValid { get; set; }
    public DateTime? EndDate { get; set; }
}

/// <summary>Buy PurchaseQuantity of ProductId (any size) and RewardId is issued.</summary>
public sealed class ProgramSeed
{
    public long Id { get; set; }
    public LoyaltyProgramType Type { get; set; }
    public string Name { get; set; } = "";
    public long ProductId { get; set; }
    public int PurchaseQuantity { get; set; }
    public string RewardId { get; set; } = "";
    public short DisplayOrder { get; set; }
    public int DaysValid { get; set; }
    public List<LoyaltyProgramAppMessageModel> Messages { get; set; } = [];
}

public sealed class GiftCardSeed
{
    public string CardNumber { get; set; } = "";
    public string Pin { get; set; } = "";
    public decimal Balance { get; set; }
}

public sealed class MemberRecord
{
    public long Id;
    public string Password = "";
    public string CardNumber = "";
    public string FirstName = "", LastName = "";
    public string? Email, Mobile, PostCode, City;
    public int? CountryId, FavoriteLocationId, HomeLocationNo, HomeVenueNo;
    public int TierId;
    public DateTime? Birthday;
    public MemberSex? Sex;
    public bool ReceivePromo, SmsAllowed, PushAllowed, IsEmailValidated, IsMobileValidated, IsOnlineRegistered, HasAccount;
    public DateTime Created;
    public decimal Points, LifetimePoints, Wallet, DiscountDollarsUsed;
    public List<MemberDeliveryAddressResponseModel> Addresses = [];
    public List<SavedCard> Cards = [];
    public List<MemberFavouriteItemModel> FavouriteItems = [];
    public List<MemberFavouriteComboModel> FavouriteCombos = [];
    public List<IssuedReward> Rewards = [];
    public Dictionary<long, int> ProgramProgress = [];
    public List<int> NutritionalPreferences = [];
    public HashSet<string> UsedPromoCodes = [];
}

public sealed record SavedCard(long Id, string Token, DateTime? Expiry, string DisplayName, CreditCardType Type, PaymentProvider Provider);

public sealed class IssuedReward
{
    public string Id = "";
    public long Number;
    public RewardSeed Template = null!;
    public DateTime Issued;
    public DateTime? Expiry;
    public bool Redeemed;
    public DateTime? RedeemedDate;
    public long? OrderId;
}

/// <summary>A charge against an order or a top-up: card, wallet or points.</summary>
public sealed class Payment
{
    public Guid TransactionId = Guid.NewGuid();
    public string Kind = "";
    public long? OrderId;
    public decimal Amount, Points;
    public bool Approved;
    public string? Error;
    public DateTime Created = DateTime.Now;
    public CreditCardType? CardType;
    public PaymentProvider? Provider;
}

public sealed class OrderRecord
{
    public OnlineOrderDetailedBusinessModel Model = null!;
    public List<Payment> Payments = [];
    public DateTime? PaidAt;
    public bool Canceled;
    public List<string> Messages = [];
    public decimal Paid => Payments.Where(payment => payment.Approved).Sum(payment => payment.Amount);
}

public sealed record GatewayCard(string Last4, DateTime Expiry, CreditCardType Type);

public sealed class Store
{
    public Seed Data { get; }
    public readonly Dictionary<long, MemberRecord> Members = [];
    public readonly Dictionary<string, (long MemberId, DateTime Expires, Guid TokenId)> AccessTokens = [];
    public readonly Dictionary<Guid, (long MemberId, string AccessToken)> RefreshTokens = [];
    public readonly Dictionary<string, string> PhoneCodes = [];
    public readonly Dictionary<long, OrderRecord> Orders = [];
    public readonly Dictionary<Guid, Payment> Transactions = [];
    public readonly Dictionary<string, GatewayCard> GatewayTokens = [];
    public readonly Dictionary<string, (int? LocationNo, string? Token)> WindcaveSessions = [];
    public readonly List<ContactFormEntryModel> ContactEntries = [];
    public readonly List<CustomerSurveyResponseModel> SurveyResponses = [];
    private long _sequence = 1000;

    /// <summary>
    /// The seed file, with the changes given (JSON) laid over it: objects merge, values and arrays replace.
    /// </summary>
    public Store(string seedPath, string? seedChanges = null)
    {
        var text = File.ReadAllText(seedPath);
        if (!string.IsNullOrEmpty(seedChanges))
        {
            // Read as written (dates stay text), so the merged seed reads as the file does.
            static JObject Read(string json) => JObject.Load(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None });
            var seed = Read(text);
            seed.Merge(Read(seedChanges), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            text = seed.ToString();
        }

        Data = JsonConvert.DeserializeObject<Seed>(text, Json.In)
               ?? throw new InvalidOperationException($"{seedPath} holds no data");
    }

    public long NextId() => ++_sequence;

    // ---------------------------------------------------------------- members and tokens

    /// <summary>
    /// Reads the bearer token. A missing token gives no member (401 when one is required), an unknown one
    /// 401, an expired one 440 (the app's SessionTimedOut, which makes it use its refresh token).
    /// </summary>
    public MemberRecord? Caller(HttpRequest request, bool required)
    {
        var header = request.Headers.Authorization.ToString();
        if (string.IsNullOrEmpty(header) || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            return required ? throw new ApiError(401, "Authorization required") : null;

        var token = header["Bearer ".Length..].Trim();
        if (!AccessTokens.TryGetValue(token, out var entry) || !Members.TryGetValue(entry.MemberId, out var member))
            throw new ApiError(401, "Unknown access token");
        if (entry.Expires <= DateTime.UtcNow)
            throw new ApiError(440, "Session timed out");
        return member;
    }

    public Guid TokenId(HttpRequest request)
        => AccessTokens.TryGetValue(request.Headers.Authorization.ToString()["Bearer ".Length..].Trim(), out var entry) ? entry.TokenId : Guid.Empty;

    public MemberLoginResponse IssueTokens(MemberRecord member)
    {
        var response = new MemberLoginResponse { AccessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)), RefreshToken = Guid.NewGuid() };
        AccessTokens[response.AccessToken] = (member.Id, DateTime.UtcNow.AddMinutes(Data.AccessTokenMinutes), Guid.NewGuid());
        RefreshTokens[response.RefreshToken] = (member.Id, response.AccessToken);
        return response;
    }

    public static string Digits(string? phone) => new string((phone ?? "").Where(char.IsDigit).ToArray()).TrimStart('0');

    /// <summary>A login is an e-mail address, a mobile number (of the given country when one is given) or a member card number.</summary>
    public MemberRecord? FindMember(string? login, int? countryId)
    {
        if (string.IsNullOrWhiteSpace(login)) return null;
        var digits = Digits(login);
        return Members.Values.FirstOrDefault(member =>
            string.Equals(member.Email, login.Trim(), StringComparison.OrdinalIgnoreCase)
            || (digits.Length > 0 && Digits(member.Mobile) == digits && (countryId is null or 0 || member.CountryId is null || member.CountryId == countryId))
            || member.CardNumber == login.Trim());
    }

    /// <summary>Checks a password against the sign-up policy of the data file; null when it passes.</summary>
    public string? PasswordProblem(string? password)
    {
        var policy = Data.SignUpPolicy.PasswordPolicy;
        password ??= "";
        if (policy is null) return password.Length == 0 ? "Password required" : null;
        if (password.Length < (policy.MinLength ?? 1)) return $"Password needs at least {policy.MinLength} characters";
        if (policy.MaxLength is { } max && password.Length > max) return $"Password may have at most {max} characters";
        if (password.Count(char.IsUpper) < (policy.UpperCaseCount ?? 0)) return $"Password needs {policy.UpperCaseCount} upper case letter(s)";
        if (password.Count(char.IsLower) < (policy.LowerCaseCount ?? 0)) return $"Password needs {policy.LowerCaseCount} lower case letter(s)";
        if (password.Count(char.IsDigit) < (policy.NumeralCount ?? 0)) return $"Password needs {policy.NumeralCount} digit(s)";
        if (password.Count(ch => !char.IsLetterOrDigit(ch) && ch != ' ') < (policy.SpecialCharacterCount ?? 0)) return $"Password needs {policy.SpecialCharacterCount} special character(s)";
        if (policy.AllowSpaces == false && password.Contains(' ')) return "Password may not contain spaces";
        return null;
    }

    public string NewCardNumber()
    {
        var number = "9" + (NextId() % 1_000_000_000).ToString("D14");
        return number + LuhnDigit(number);
    }

    public MemberAuthData AuthData(MemberRecord member, Guid tokenId)
    {
        var country = Data.LoyaltyApp.CountryAssignments?.FirstOrDefault(country => country.CountryId == member.CountryId);
        return new MemberAuthData
        {
            AuthContextType = ApiUserAuthContextType.Member,
            AuthNiceName = $"{member.FirstName} {member.LastName}".Trim(),
            UserId = member.Id,
            GroupId = Data.SignUpPolicy.DefaultGroupId ?? 0,
            Country = country?.CountryDescription,
            MemberName = member.FirstName,
            MemberSurname = member.LastName,
            Email = member.Email,
            IsEmailValidated = member.IsEmailValidated,
            MobilePhonePrefix = country?.PhonePrefix is { } prefix ? $"+{prefix}" : null,
            MobilePhone = member.Mobile,
            MobilePhoneCountryId = member.CountryId,
            IsMobileValidated = member.IsMobileValidated,
            IsOnlineRegistered = member.IsOnlineRegistered,
            HasAccount = member.HasAccount,
            TokenId = tokenId,
            CardNumber = member.CardNumber,
            TierId = member.TierId,
            Birthday = member.Birthday,
            Gender = member.Sex ?? MemberSex.RatherNotAnswer,
            FavoriteLocationNo = member.FavoriteLocationId,
            HomeLocationNo = member.HomeLocationNo,
            HomeVenueNo = member.HomeVenueNo,
            MobilePushNotificationsAllowed = member.PushAllowed,
            SMSMarketingAllowed = member.SmsAllowed,
            ReceivePromoAllowed = member.ReceivePromo,
            MemberPoints = (double)member.Points,
            DiscountDollarBalance = DiscountDollars(member),
            Postcode = member.PostCode,
            City = member.City
        };
    }

    public MemberModel Model(MemberRecord member) => new()
    {
        MemberId = member.Id,
        MemberName = member.FirstName,
        MemberSurname = member.LastName,
        MemberCardNumber = member.CardNumber,
        MemberGroupId = Data.SignUpPolicy.DefaultGroupId ?? 0,
        MemberGroup = Data.SignUpPolicy.Name,
        AccountBalance = member.Wallet,
        PostCode = member.PostCode,
        EmailAddress = member.Email,
        City = member.City,
        MobilePhone = member.Mobile,
        HasAccount = member.HasAccount,
        MemberPoints = (double)member.Points,
        IsActive = true,
        TierId = member.TierId,
        Birthday = member.Birthday,
        CreatedDate = member.Created,
        HomeVenueNo = member.HomeVenueNo,
        IsOnlineRegistered = member.IsOnlineRegistered,
        FavoriteLocationId = member.FavoriteLocationId,
        SexId = member.Sex,
        ReceivePromo = member.ReceivePromo,
        IsSMSMarketingAllowed = member.SmsAllowed,
        VerificationCode = "",
        IsEmailValidated = member.IsEmailValidated,
        IsMobileValidated = member.IsMobileValidated,
        MobilePhoneCountryId = member.CountryId
    };

    /// <summary>Discount dollars: DollarsToBeEarned for every RequiredPoints lifetime points, less those spent.</summary>
    public decimal DiscountDollars(MemberRecord member)
    {
        var settings = Data.LoyaltyApp.DefaultDiscountDollarsSettings;
        if (settings is null || settings.RequiredPoints <= 0) return 0;
        return Math.Floor(member.LifetimePoints / settings.RequiredPoints) * settings.DollarsToBeEarned - member.DiscountDollarsUsed;
    }

    public IssuedReward Issue(MemberRecord member, RewardSeed template, int daysValid = 0)
    {
        var number = NextId();
        var days = template.DaysValid > 0 ? template.DaysValid : daysValid;
        var reward = new IssuedReward
        {
            Id = $"RW{number}",
            Number = number,
            Template = template,
            Issued = DateTime.Now,
            Expiry = days > 0 ? DateTime.Now.AddDays(days) : template.EndDate
        };
        member.Rewards.Add(reward);
        Console.WriteLine($"[rewards] member {member.Id} was issued \"{template.Name}\" ({reward.Id})");
        return reward;
    }

    // ---------------------------------------------------------------- catalogue

    public LocationSeed Location(int locationNo)
        => Data.Locations.FirstOrDefault(location => location.Info.LocationNo == locationNo) ?? throw new ApiError(404, $"No location {locationNo}");

    public IEnumerable<MenuSeed> Menus(LocationSeed location) => Data.Menus.Where(menu => location.MenuIds.Contains(menu.Id));

    public bool OnMenu(LocationSeed location, long productId)
        => Menus(location).SelectMany(menu => menu.Pages).Any(page => page.ProductIds.Contains(productId)
            || Data.Products.Any(product => page.ProductIds.Contains(product.ProductId) && product.Sizes.Any(size => size.ProductId == productId)));

    public bool FlowOnMenu(LocationSeed location, int menuFlowId)
        => Menus(location).SelectMany(menu => menu.Pages).Any(page => page.MenuFlowIds.Contains(menuFlowId));

    public MenuFlowDetailsModel? Flow(int menuFlowId) => Data.MenuFlows.FirstOrDefault(flow => flow.MenuFlowId == menuFlowId);

    /// <summary>A flow a reward is redeemed through: the one it names, else (a product reward) any that offers its product.</summary>
    public static bool RewardFlow(RewardSeed template, MenuFlowDetailsModel flow)
        => template.MenuFlowId is { } flowId ? flow.MenuFlowId == flowId
            : template.Kind == "Product" && (flow.Pages ?? []).Any(page => (page.Products ?? []).Any(option => option.ProductId == template.ProductId));

    /// <summary>The product (of any size) a PLU or product id names, with that size's id, name and price.</summary>
    public (ProductSeed Product, long ProductId, string Name, decimal Price)? Resolve(long plu, long productId = 0)
    {
        foreach (var product in Data.Products)
        {
            if (product.Plu == plu || (plu == 0 && product.ProductId == productId)) return (product, product.ProductId, product.Name, product.Price);
            var size = product.Sizes.FirstOrDefault(size => size.Plu == plu || (plu == 0 && size.ProductId == productId));
            if (size is not null) return (product, size.ProductId, size.ProductName ?? product.Name, size.Price);
        }
        return null;
    }

    public ProductSeed? ProductById(long productId) => Resolve(0, productId)?.Product;

    /// <summary>The price of an ingredient of the product, from its recipe.</summary>
    public static decimal? IngredientPrice(ProductSeed product, long plu)
        => product.DefaultIngredients.SelectMany(group => group.Options ?? []).Where(option => option.IngredientPlu == plu).Select(option => (decimal?)(option.ExtraPrice ?? 0)).FirstOrDefault()
           ?? product.OptionalGroups.SelectMany(group => group.Options ?? []).Where(option => option.IngredientPlu == plu).Select(option => (decimal?)(option.ExtraPrice ?? 0)).FirstOrDefault();

    /// <summary>The recipe of the product, or of its size whose product id is sizeProductId.</summary>
    public ProductRecipeModel Recipe(ProductSeed product, LocationSeed? location, long sizeProductId = 0)
    {
        var size = sizeProductId == product.ProductId ? null : product.Sizes.FirstOrDefault(size => size.ProductId == sizeProductId);
        return new()
        {
            ProductId = size?.ProductId ?? product.ProductId,
            Plu = size?.Plu ?? product.Plu,
            ProductName = size?.ProductName ?? product.Name,
            Price = size?.Price ?? product.Price,
            StockQuantity = product.StockQuantity,
            ExclusionState = location is null || OnMenu(location, product.ProductId) ? ProductExclusionState.Available : ProductExclusionState.Unavailable,
            ProductSizeOptions = product.Sizes,
            DefaultIngredients = product.DefaultIngredients,
            OptionalIngredientsGroups = product.OptionalGroups
        };
    }

    public static TimeZoneInfo Zone(OnlineOrderingLocationModel info)
    {
        try { return TimeZoneInfo.FindSystemTimeZoneById(info.TimeZoneId ?? "UTC"); }
        catch (TimeZoneNotFoundException) { return TimeZoneInfo.Local; }
    }

    public static DateTime LocalNow(OnlineOrderingLocationModel info) => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, Zone(info));

    public static IEnumerable<(DateTime Date, TimeSpan Open, TimeSpan Close)> Hours(LocationSeed location, DateTime from, int days)
        => Enumerable.Range(0, days).Select(day => from.Date.AddDays(day))
            .SelectMany(date => location.Hours.Where(hours => hours.Days.Contains(date.DayOfWeek)).Select(hours => (date, hours.Open, hours.Close)));

    public static int Days(string? duration) => duration?.ToLowerInvariant() switch
    {
        "day" or "0" => 1,
        "week" or "1" => 7,
        "month" or "2" => 30,
        _ => 7
    };

    /// <summary>The app's dates: "yyyy-MM-ddTHH:mm:ss", the same with ".0Z" after the local clock time, or ISO 8601.</summary>
    public static DateTime? ParseDate(string? text)
    {
        if (string.IsNullOrEmpty(text)) return null;
        if (text.EndsWith(".0Z")) text = text[..^3];
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
    }

    // ---------------------------------------------------------------- cards

    public static bool Luhn(string number)
    {
        if (number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit)) return false;
        var sum = 0;
        for (var i = 0; i < number.Length; i++)
        {
            var digit = number[number.Length - 1 - i] - '0';
            if (i % 2 == 1) digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
            sum += digit;
        }
        return sum % 10 == 0;
    }

    private static char LuhnDigit(string number)
        => Enumerable.Range(0, 10).Select(digit => (char)('0' + digit)).First(digit => Luhn(number + digit));

    public static CreditCardType CardType(string number) => number switch
    {
        _ when number.StartsWith('4') => CreditCardType.Visa,
        _ when number.Length >= 2 && number[..2] is "51" or "52" or "53" or "54" or "55" => CreditCardType.MasterCard,
        _ when number.Length >= 4 && int.Parse(number[..4]) is >= 2221 and <= 2720 => CreditCardType.MasterCard,
        _ when number.StartsWith("34") || number.StartsWith("37") => CreditCardType.AmericanExpress,
        _ when number.StartsWith("36") || number.StartsWith("38") || number.StartsWith("300") => CreditCardType.DinersClub,
        _ when number.StartsWith("6011") || number.StartsWith("65") => CreditCardType.Discover,
        _ when number.StartsWith("35") => CreditCardType.JCB,
        _ => CreditCardType.Unknown
    };

    /// <summary>
    /// The gateway's check: a number passing the Luhn check whose expiry month has not ended is approved and
    /// gets a token that stands for it; anything else gets the reason it was declined.
    /// </summary>
    public (string? Token, string? Error) Tokenize(string? number, int year, int month)
    {
        number = new string((number ?? "").Where(ch => !char.IsWhiteSpace(ch) && ch != '-').ToArray());
        if (!Luhn(number)) return (null, "Invalid card number");
        if (month is < 1 or > 12 || year < 2000) return (null, "Invalid expiry date");
        var expiry = new DateTime(year, month, 1).AddMonths(1);
        if (expiry <= DateTime.Now) return (null, "Card expired");
        var token = "9" + Convert.ToHexString(RandomNumberGenerator.GetBytes(6)).Select(ch => (char)('0' + ch % 10)).Aggregate("", (text, ch) => text + ch) + number[^4..];
        GatewayTokens[token] = new GatewayCard(number[^4..], expiry.AddDays(-1), CardType(number));
        Console.WriteLine($"[gateway] approved card ending {number[^4..]} as token {token}");
        return (token, null);
    }

    /// <summary>The card behind a payment: a saved card of the member or a token this gateway issued, still unexpired.</summary>
    public (GatewayCard? Card, string? Error) PaymentCard(MemberRecord? member, long? paymentAccountId, string? token)
    {
        if (paymentAccountId is { } id && id != 0)
        {
            var saved = member?.Cards.FirstOrDefault(card => card.Id == id);
            if (saved is null) return (null, "Unknown payment account");
            token = saved.Token;
        }
        if (string.IsNullOrEmpty(token) || !GatewayTokens.TryGetValue(token, out var card)) return (null, "Card token not recognised");
        // Expiry is the last day of the card's month: the card is good through that day.
        return card.Expiry.AddDays(1) <= DateTime.Now ? (null, "Card expired") : (card, null);
    }

    // ---------------------------------------------------------------- orders

    /// <summary>
    /// Prices an order from the data: each item from its PLU's price plus the recipe prices of the
    /// ingredients added or swapped in, each meal from its menu flow price plus the page prices of the
    /// products chosen and their ingredients (as the app prices them: a product customised in a meal whose
    /// flow has a price override is at 0 before its ingredients), then rewards and promo codes, order type
    /// surcharges, discount dollars, tax, tip and what is already paid. Fills the totals in and returns the
    /// same order.
    /// </summary>
    public OnlineOrderBusinessModel Price(OnlineOrderBusinessModel order, MemberRecord? member, bool calculatePoints, bool calculateAccrual, OrderRecord? existing = null)
    {
        var location = Location(order.PickupLocation);
        OrderType? orderType = null;
        if (order.OrderTypeId != 0)
        {
            orderType = Data.OrderTypes.FirstOrDefault(type => type.Id == order.OrderTypeId && location.OrderTypeIds.Contains(type.Id))
                        ?? throw new ApiError(400, $"Order type {order.OrderTypeId} is not offered at location {location.Info.LocationNo}");
        }

        decimal subtotal = 0, itemDiscounts = 0;
        foreach (var item in order.Items ?? [])
        {
            var (product, productId, name, basePrice) = Resolve(item.PLU, item.ProductId) ?? throw new ApiError(400, $"Unknown product PLU {item.PLU}");
            if (item.UpsellMenuFlowId is { } upsellFlowId)
            {
                // An upsell holds while another item of the order offers its flow and the flow offers this PLU.
                var offered = (order.Items ?? []).Any(other => other != item && Resolve(other.PLU, other.ProductId)?.Product.UpsellMenuFlowId == upsellFlowId);
                var option = Flow(upsellFlowId)?.Pages?.SelectMany(page => page.Products ?? []).FirstOrDefault(option => option.Plu == item.PLU);
                item.UpsellValidationResult = offered && option is not null ? MenuFlowUpsellValidationResult.UpsellValidated : MenuFlowUpsellValidationResult.CannotActivateUpsell;
                if (offered && option is { OverridenPrice: { } upsellPrice })
                {
                    basePrice = upsellPrice;
                    item.UpsellPrice = upsellPrice;
                }
            }

            var quantity = Math.Max(1, item.Quantity);
            var unit = basePrice + Extras(product, item.IngredientsChanges);
            item.ProductId = productId;
            item.DisplayName = string.IsNullOrEmpty(item.DisplayName) ? name : item.DisplayName;
            item.UnitPrice = unit;
            // The price before the swaps: the app shows it plus each swapped ingredient's price.
            item.InitialUnitPrice = unit - (item.IngredientsChanges?.IngredientsSwapped ?? []).Sum(swap => swap.ExtraPrice ?? 0);
            item.Quantity = item.InitialQuantity = quantity;
            item.Value = item.SaleValueInitial = unit * quantity;

            decimal discount = 0;
            foreach (var redemption in item.RewardRedemptions ?? [])
            {
                discount += Redeem(redemption, member, order.Id, (reward, result) => reward.Template.Kind switch
                {
                    "Product" when Resolve(0, reward.Template.ProductId ?? 0)?.Product != product => Fail(result, RewardRedemptionError.RewardDoesNotApplyToSelectedProduct),
                    "Product" => Apply(result, RewardDiscountType.Amount, basePrice, item.Value.Value),
                    "ItemDiscount" => Apply(result, reward.Template.DiscountType, reward.Template.DiscountValue, item.Value.Value),
                    _ => Fail(result, RewardRedemptionError.InvalidRewardTypeForItem)
                });
            }

            discount = Math.Min(discount, item.Value.Value);
            itemDiscounts += discount;
            subtotal += item.Value.Value;
            item.SaleValueFinal = item.GrossValue = item.Value - discount;
            item.NettValue = item.GrossValue - Tax(item.GrossValue.Value);
        }

        foreach (var activation in order.MenuFlowActivations ?? [])
        {
            var flow = Flow(activation.MenuFlowId) ?? throw new ApiError(400, $"Unknown menu flow {activation.MenuFlowId}");
            decimal unit = flow.OverridePrice ?? 0;
            foreach (var flowItem in activation.MenuFlowItems ?? [])
            {
                var page = flow.Pages?.FirstOrDefault(page => page.PageIdentifier == flowItem.MenuFlowPageId && page.Products?.Any(option => option.Plu == flowItem.PLU) == true)
                           ?? flow.Pages?.FirstOrDefault(page => page.Products?.Any(option => option.Plu == flowItem.PLU) == true)
                           ?? throw new ApiError(400, $"PLU {flowItem.PLU} is not a choice of menu flow {flow.MenuFlowId}");
                var option = page.Products!.First(option => option.Plu == flowItem.PLU);
                var product = Resolve(flowItem.PLU)?.Product ?? throw new ApiError(400, $"Unknown product PLU {flowItem.PLU}");
                var quantity = Math.Max(1, flowItem.Quantity);
                flowItem.MenuFlowPageId = page.PageIdentifier;
                flowItem.DisplayName = string.IsNullOrEmpty(flowItem.DisplayName) ? option.ProductName : flowItem.DisplayName;
                flowItem.UnitPrice = (flow.OverridePrice > 0 && flowItem.IngredientsChanges is not null ? 0 : option.OverridenPrice ?? 0) + Extras(product, flowItem.IngredientsChanges);
                flowItem.Quantity = quantity;
                flowItem.Value = flowItem.SaleValueInitial = flowItem.SaleValueFinal = flowItem.GrossValue = flowItem.UnitPrice * quantity;
                unit += flowItem.Value.Value;
            }

            var count = Math.Max(1, activation.Quantity);
            activation.DisplayName = string.IsNullOrEmpty(activation.DisplayName) ? flow.CustomerFriendlyName ?? flow.MenuFlowName : activation.DisplayName;
            activation.InitialUnitPrice = activation.UnitPrice = unit;
            activation.Quantity = activation.InitialQuantity = count;
            activation.Value = activation.TotalValue = unit * count;
            activation.SaleValueInitial = activation.TotalValueInitial = activation.Value;
            subtotal += activation.Value;
            if (activation.RewardRedemption is { } redemption)
            {
                itemDiscounts += Math.Min(activation.Value, Redeem(redemption, member, order.Id, (reward, result) =>
                    reward.Template.Kind is not ("MenuFlow" or "Product") ? Fail(result, RewardRedemptionError.InvalidRewardTypeForMenuFlow)
                    : !RewardFlow(reward.Template, flow) ? Fail(result, RewardRedemptionError.RewardCannotBeRedeemedWithGivenMenuFlow)
                    : Apply(result, RewardDiscountType.Amount, unit, activation.Value)));
            }
        }

        var surcharges = (orderType?.Surcharges ?? []).Select(surcharge => new OnlineOrderSurchargeModel
        {
            OnlineOrderId = order.Id,
            OrderSurchargeDefinitionId = surcharge.Id,
            CustomerFriendlyName = surcharge.CustomerFriendlyName,
            CustomerFriendlyDescription = surcharge.CustomerFriendlyDescription,
            DisplayIndex = surcharge.DisplayIndex,
            IsVisibleForCustomer = surcharge.IsVisibleForCustomer,
            ProductId = surcharge.ProductId,
            PLU = surcharge.Plu,
            // The delivery provider a quote gave the surcharge stays on it.
            DeliveryProvider = order.Surcharges?.FirstOrDefault(given => given.OrderSurchargeDefinitionId == surcharge.Id).DeliveryProvider,
            Value = surcharge.Value,
            AmountApplied = surcharge.Value
        }).ToList();
        order.Surcharges = surcharges;

        decimal saleDiscount = 0;
        foreach (var redemption in order.OrderRewardRedemptions ?? [])
        {
            saleDiscount += Redeem(redemption, member, order.Id, (reward, result) => reward.Template.Kind == "SaleDiscount"
                ? Apply(result, reward.Template.DiscountType, reward.Template.DiscountValue, subtotal - itemDiscounts - saleDiscount)
                : Fail(result, RewardRedemptionError.InvalidRewardTypeForSale));
        }

        var afterDiscounts = Math.Max(0, subtotal - itemDiscounts - saleDiscount) + surcharges.Sum(surcharge => surcharge.AmountApplied);

        decimal discountDollars = 0;
        if (order.DiscountDollarsPaymentsRequest?.Amount > 0)
        {
            if (member is null) throw new ApiError(400, "Discount dollars are for members only");
            discountDollars = Math.Min(Math.Min(order.DiscountDollarsPaymentsRequest.Amount, DiscountDollars(member)), afterDiscounts);
            order.DiscountDollarsPaymentsRequest.Amount = discountDollars;
        }
        order.DiscountDollars = discountDollars > 0 ? [new DiscountDollarsModel { Id = 1, Value = discountDollars, AmountApplied = discountDollars }] : [];

        var total = Math.Round(afterDiscounts - discountDollars, 2);
        var tax = Tax(total);
        order.TotalSaleValueInitial = subtotal + surcharges.Sum(surcharge => surcharge.AmountApplied);
        order.TotalSaleValueFinal = order.TotalGrossValue = total;
        order.TotalNettValue = total - tax;
        order.TotalNettValueBeforeSaleDiscount = total + saleDiscount - tax;
        order.TotalTaxes = [new TaxValue { TaxID = 1, Value = tax, IsInclusive = true }];
        order.TotalSaleDiscountAppliedAmount = saleDiscount;
        order.LoyaltyAppId = Data.LoyaltyApp.Id;

        var paid = existing?.Paid ?? 0;
        var left = Math.Max(0, total + (order.Tip?.Amount ?? 0) - paid);
        if (existing is null && member is not null && order.PointsRedemptionRequest?.OrderAmountToBePaidByPoints is { } requested)
        {
            // Points asked for on the order (23.04 and later) count against what is left to pay.
            var points = Math.Min(requested.Points, member.Points);
            var money = Math.Min(Math.Round(points * Data.PointValue, 2), left);
            order.PointsRedemptionRequest.OrderAmountToBePaidByPoints = new PointsCost { Points = points, MoneyEquivalent = money };
            left -= money;
        }
        order.TotalPaid = paid;
        order.TotalLeftToPay = left;

        order.PointsCalculationResult = calculatePoints && member is not null
            ? PointsFor(member, left)
            : new PointsCalculationResult { PointsCalculationStatus = PointsCalculationStatus.PointsCalculationOmitted };
        order.PointsToBeAccruedCalculationResult = calculateAccrual && member is not null
            ? new PointsToBeAccruedCalculationResult { PointsToAccrueCalculationStatus = OptionalProcessorCalculationStatus.Success, PointsToBeAccrued = Accrual(total) }
            : new PointsToBeAccruedCalculationResult { PointsToAccrueCalculationStatus = OptionalProcessorCalculationStatus.Omitted };
        order.AvailableDiscountsInfo = new AvailableDiscountsInfo
        {
            DiscountDollars = member is null
                ? new AvailableDiscountDollars { DiscountUnavaliableErrorMessage = "Discount dollars are for members only" }
                : new AvailableDiscountDollars { TotalDiscountableAmount = Math.Min(DiscountDollars(member), total + discountDollars) }
        };
        return order;
    }

    public decimal Tax(decimal gross) => Math.Round(gross * Data.TaxRate / (1 + Data.TaxRate), 2);

    public decimal Accrual(decimal total) => Math.Floor(total * Data.PointsPerDollar);

    public PointsCalculationResult PointsFor(MemberRecord member, decimal money)
    {
        var points = Data.PointValue > 0 ? Math.Ceiling(money / Data.PointValue) : 0;
        return new PointsCalculationResult
        {
            PointsCalculationStatus = member.Points >= points ? PointsCalculationStatus.Success : PointsCalculationStatus.Failure,
            ErrorMessage = member.Points >= points ? null : $"{points} points needed, {member.Points} available",
            PointsCost = new PointsCost { Points = points, MoneyEquivalent = money }
        };
    }

    private static decimal Extras(ProductSeed product, OnlineOrderItemIngredientsChanges? changes)
    {
        decimal extras = 0;
        foreach (var addition in changes?.IngredientsAdded ?? [])
        {
            addition.ExtraPrice = IngredientPrice(product, addition.IngredientPlu) ?? throw new ApiError(400, $"{product.Name} has no ingredient {addition.IngredientPlu}");
            extras += addition.ExtraPrice.Value * Math.Max(1, addition.Qty);
        }
        foreach (var swap in changes?.IngredientsSwapped ?? [])
        {
            swap.ExtraPrice = IngredientPrice(product, swap.NewIngredientPlu) ?? throw new ApiError(400, $"{product.Name} has no ingredient {swap.NewIngredientPlu}");
            extras += swap.ExtraPrice.Value;
        }
        foreach (var modification in changes?.IngredientsModified ?? [])
        {
            modification.ExtraPrice = IngredientPrice(product, modification.IngredientPlu) ?? throw new ApiError(400, $"{product.Name} has no ingredient {modification.IngredientPlu}");
            extras += modification.ExtraPrice.Value;
        }
        return extras;
    }

    /// <summary>
    /// Checks one reward or promo code redemption and fills its Result; the discount it gives, or 0.
    /// </summary>
    private decimal Redeem(RewardRedemptionModel redemption, MemberRecord? member, long orderId, Func<IssuedReward, RewardRedemptionResultModel, decimal> apply)
    {
        var result = redemption.Result = new RewardRedemptionResultModel();
        var arguments = redemption.Arguments ?? new RewardRedemptionArgumentsModel();
        if (!string.IsNullOrEmpty(arguments.RedemptionCode))
        {
            var template = Data.Rewards.FirstOrDefault(reward => reward.Trigger == "PromoCode" && string.Equals(reward.Code, arguments.RedemptionCode, StringComparison.OrdinalIgnoreCase));
            if (template is null) return Fail(result, RewardRedemptionError.RewardNotFound);
            if (template.EndDate < DateTime.Now) return Fail(result, RewardRedemptionError.Expired);
            if (member?.UsedPromoCodes.Contains(template.Code!.ToUpperInvariant()) == true) return Fail(result, RewardRedemptionError.RedeemedWithOtherOrder);
            return apply(new IssuedReward { Id = template.Id, Template = template }, result);
        }

        var issued = member?.Rewards.FirstOrDefault(reward => reward.Id == arguments.RewardId);
        if (issued is null)
            return Fail(result, Members.Values.Any(other => other.Rewards.Any(reward => reward.Id == arguments.RewardId)) ? RewardRedemptionError.BelongsToOtherMember : RewardRedemptionError.InvalidRewardId);
        if (issued.Redeemed && issued.OrderId != orderId) return Fail(result, RewardRedemptionError.RedeemedWithOtherOrder);
        if (issued.Expiry < DateTime.Now) return Fail(result, RewardRedemptionError.Expired);
        result.RewardRedemptionId = issued.Number;
        return apply(issued, result);
    }

    private static decimal Fail(RewardRedemptionResultModel result, RewardRedemptionError error)
    {
        result.Error = error;
        result.ErrorMessage = error.ToString();
        return 0;
    }

    private static decimal Apply(RewardRedemptionResultModel result, RewardDiscountType type, decimal value, decimal of)
    {
        var amount = Math.Round(Math.Min(of, type == RewardDiscountType.Percentage ? of * value / 100 : value), 2);
        result.Error = RewardRedemptionError.None;
        result.DiscountType = type;
        result.AmountApplied = amount;
        result.PercentageApplied = type == RewardDiscountType.Percentage ? value : null;
        return amount;
    }

    /// <summary>
    /// Status of an order from its payments and the clock: Created until paid, Validated once paid,
    /// SentToKitchen once its preparation time before pick-up has begun, Finalized from pick-up time.
    /// </summary>
    public static OnlineOrderStatus Status(OrderRecord record)
    {
        if (record.Canceled) return OnlineOrderStatus.Canceled;
        if (record.PaidAt is null) return OnlineOrderStatus.Created;
        var pickUp = record.Model.DesiredPickUpDate > record.Model.PickUpDate ? record.Model.DesiredPickUpDate : record.Model.PickUpDate;
        if (pickUp == default) pickUp = record.PaidAt.Value.AddMinutes(record.Model.EstimatedPreparationTimeInMinutes ?? 10);
        var now = DateTime.Now;
        if (now >= pickUp) return OnlineOrderStatus.Finalized;
        return now >= pickUp.AddMinutes(-(record.Model.EstimatedPreparationTimeInMinutes ?? 10)) ? OnlineOrderStatus.SentToKitchen : OnlineOrderStatus.Validated;
    }

    /// <summary>Records a payment; once nothing is left to pay the order is settled.</summary>
    public void AddPayment(OrderRecord record, Payment payment)
    {
        Transactions[payment.TransactionId] = payment;
        record.Payments.Add(payment);
        record.Model.TotalPaid = record.Paid;
        // The order's tenders: each approved payment, with its card's type when by card.
        record.Model.Medias = record.Payments.Where(paid => paid.Approved).Select(paid => new OnlineOrderMediaModel
            { OrderId = record.Model.Id, Value = paid.Amount, PaymentTransactionId = paid.TransactionId, CreditCardType = paid.CardType, CustomerFriendlyName = paid.Kind }).ToList();
        record.Model.TotalLeftToPay = Math.Max(0, record.Model.TotalSaleValueFinal.GetValueOrDefault() + (record.Model.Tip?.Amount ?? 0) - record.Paid);
        if (record.Model.TotalLeftToPay == 0) Settle(record);
    }

    /// <summary>
    /// A paid order: rewards and promo codes used are spent, discount dollars taken, points earned,
    /// loyalty programs counted, and rewards issued for points and full programs.
    /// </summary>
    public void Settle(OrderRecord record)
    {
        if (record.PaidAt is not null) return;
        record.PaidAt = DateTime.Now;
        record.Model.Status = OnlineOrderStatus.Validated;
        Console.WriteLine($"[orders] order {record.Model.Id} paid, total {record.Model.TotalSaleValueFinal:0.00}");
        if (record.Model.MemberId is not { } memberId || !Members.TryGetValue(memberId, out var member)) return;

        var redemptions = (record.Model.Items ?? []).SelectMany(item => item.RewardRedemptions ?? [])
            .Concat((record.Model.MenuFlowActivations ?? []).Select(activation => activation.RewardRedemption).OfType<RewardRedemptionModel>())
            .Concat(record.Model.OrderRewardRedemptions ?? [])
            .Where(redemption => redemption.Result?.Error == RewardRedemptionError.None);
        foreach (var redemption in redemptions)
        {
            if (!string.IsNullOrEmpty(redemption.Arguments?.RedemptionCode)) member.UsedPromoCodes.Add(redemption.Arguments.RedemptionCode.ToUpperInvariant());
            foreach (var reward in member.Rewards.Where(reward => reward.Id == redemption.Arguments?.RewardId))
            {
                reward.Redeemed = true;
                reward.RedeemedDate = DateTime.Now;
                reward.OrderId = record.Model.Id;
            }
        }

        member.DiscountDollarsUsed += (record.Model.DiscountDollars ?? []).Sum(discount => discount.AmountApplied);
        var earned = Accrual(record.Model.TotalSaleValueFinal.GetValueOrDefault());
        member.Points += earned;
        member.LifetimePoints += earned;
        Console.WriteLine($"[rewards] member {member.Id} earned {earned} points, now {member.Points}");

        foreach (var program in Data.LoyaltyPrograms)
        {
            var bought = (record.Model.Items ?? []).Where(item => ProductById(item.ProductId)?.ProductId == program.ProductId && !(item.RewardRedemptions ?? []).Any()).Sum(item => item.Quantity)
                         + (record.Model.MenuFlowActivations ?? []).Where(activation => activation.RewardRedemption is null).Sum(activation => (activation.MenuFlowItems ?? []).Where(item => Resolve(item.PLU)?.Product.ProductId == program.ProductId).Sum(item => item.Quantity) * activation.Quantity);
            var progress = member.ProgramProgress.GetValueOrDefault(program.Id) + bought;
            var template = Data.Rewards.FirstOrDefault(reward => reward.Id == program.RewardId);
            while (template is not null && program.PurchaseQuantity > 0 && progress >= program.PurchaseQuantity)
            {
                progress -= program.PurchaseQuantity;
                Issue(member, template, program.DaysValid);
            }
            member.ProgramProgress[program.Id] = progress;
        }

        foreach (var template in Data.Rewards.Where(reward => reward.Trigger == "Points" && reward.PointsRequired > 0))
        {
            var due = (int)Math.Floor(member.LifetimePoints / template.PointsRequired) - member.Rewards.Count(reward => reward.Template == template);
            for (var i = 0; i < due; i++) Issue(member, template);
        }
    }
}
