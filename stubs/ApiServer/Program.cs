// Stand-in for the app's backend API (the /api/v3 paths that ApiService.Services calls) and for the CardConnect and Windcave card gateways; data in memory, seeded from seed.json.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ApiServer;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.AddressProvider;
using ApiService.DTO.Auth;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.Image;
using ApiService.DTO.Location;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Member;
using ApiService.DTO.NutritionalPreferences;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using Newtonsoft.Json.Linq;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
// The app always calls its API over https (TaskApiServiceBase), so https endpoints get a certificate made at start.
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = SelfSignedCertificate()));

// --seed names another data file (a test's own variant of seed.json); --seed-changes JSON: changes laid over the seed for this run (a test's own settings).
var store = new Store(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"), builder.Configuration["seed-changes"]);
var started = DateTime.Now;
var gate = new SemaphoreSlim(1, 1);
var app = builder.Build();

app.Use(async (context, next) =>
{
    // One request at a time, so the in-memory data needs no further locking.
    await gate.WaitAsync();
    try
    {
        await next();
    }
    catch (ApiError error)
    {
        await new JsonAnswer(new { error.Message }, error.Status).ExecuteAsync(context);
    }
    finally
    {
        gate.Release();
        Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
    }
});

var api = app.MapGroup("/api/v3");
var emailConfirmations = new Dictionary<string, (long MemberId, string Email)>();

// ------------------------------------------------------------------ AuthService: auth/...

api.MapPost("auth/member/login", async (HttpRequest request) =>
{
    var login = await Json.BodyAsync<MemberLoginRequest>(request);
    var member = store.FindMember(login.Login, login.MobilePhoneCountryId);
    // The app takes only 201 as a login; a refusal must not be 401, which the app answers by logging in again.
    if (member is null || member.Password != login.Password) throw new ApiError(400, "Login or password is incorrect");
    return new JsonAnswer(store.IssueTokens(member), 201);
});

api.MapPost("auth/member/signup", async (HttpRequest request) =>
{
    var signUp = await Json.BodyAsync<MemberSignUpRequestModel>(request);
    var policy = store.Data.SignUpPolicy;
    if (string.IsNullOrWhiteSpace(signUp.Email) && string.IsNullOrWhiteSpace(signUp.MobilePhone)) throw new ApiError(400, "An e-mail address or a mobile number is required");
    if (store.PasswordProblem(signUp.Password) is { } problem) throw new ApiError(400, problem);
    if (policy.IsTermsAndConditionsAcceptanceRequired && !signUp.IsTermsAndConditionsAccepted) throw new ApiError(400, "The terms and conditions must be accepted");
    if (policy.IsPrivacyPolicyAcceptanceRequired && !signUp.IsPrivacyPolicyAccepted) throw new ApiError(400, "The privacy policy must be accepted");
    if (!string.IsNullOrWhiteSpace(signUp.Email) && store.FindMember(signUp.Email, null) is not null) throw new ApiError(400, "This e-mail address is already registered");
    if (!string.IsNullOrWhiteSpace(signUp.MobilePhone) && store.FindMember(signUp.MobilePhone, signUp.MobilePhoneCountryId) is not null) throw new ApiError(400, "This mobile number is already registered");
    if (!string.IsNullOrEmpty(signUp.MobilePhoneVerificationCode)
        && store.PhoneCodes.GetValueOrDefault(Store.Digits(signUp.MobilePhone)) != signUp.MobilePhoneVerificationCode)
        throw new ApiError(400, "The verification code does not match");

    var member = new MemberRecord
    {
        Id = store.NextId(),
        Password = signUp.Password,
        CardNumber = store.NewCardNumber(),
        FirstName = signUp.MemberName ?? "",
        LastName = signUp.MemberSurname ?? "",
        Email = signUp.Email,
        Mobile = signUp.MobilePhone,
        CountryId = signUp.MobilePhoneCountryId,
        TierId = signUp.TierId ?? policy.DefaultTierId ?? store.Data.Tiers.FirstOrDefault()?.TierId ?? 0,
        Birthday = signUp.Birthday,
        Sex = signUp.SexId,
        FavoriteLocationId = signUp.FavoriteLocationId,
        HomeLocationNo = signUp.HomeLocationNo,
        HomeVenueNo = signUp.HomeVenueNo,
        ReceivePromo = signUp.ReceivePromoAllowed ?? false,
        SmsAllowed = signUp.IsSMSMarketingAllowed ?? false,
        PushAllowed = signUp.MobilePushNotificationsAllowed ?? false,
        IsEmailValidated = signUp.IsEmailValidated,
        IsMobileValidated = signUp.IsMobileValidated || (!string.IsNullOrEmpty(signUp.MobilePhoneVerificationCode)),
        IsOnlineRegistered = true,
        PostCode = signUp.PostCode,
        City = signUp.City,
        Created = DateTime.Now
    };
    store.Members[member.Id] = member;
    foreach (var template in store.Data.Rewards.Where(reward => reward.Trigger == "SignUp")) store.Issue(member, template);
    Console.WriteLine($"[members] signed up member {member.Id} ({member.Email ?? member.Mobile}), card {member.CardNumber}");
    return new JsonAnswer(store.IssueTokens(member), 201);
});

api.MapPost("auth/refreshToken/{refreshToken:guid}", (Guid refreshToken) =>
{
    // An unknown refresh token answers 440, which the app does not retry on this path; it then logs in again.
    if (!store.RefreshTokens.Remove(refreshToken, out var pair) || !store.Members.TryGetValue(pair.MemberId, out var member))
        throw new ApiError(440, "Unknown refresh token");
    // The access token issued with it ends; the member's other sessions go on.
    store.AccessTokens.Remove(pair.AccessToken);
    return new JsonAnswer(store.IssueTokens(member), 201);
});

api.MapGet("auth/member/currentUser", (HttpRequest request) =>
    new JsonAnswer(store.AuthData(store.Caller(request, true)!, store.TokenId(request))));

api.MapPost("auth/member/validateLogin", async (HttpRequest request) =>
{
    var validate = await Json.BodyAsync<ValidateLoginRequest>(request);
    var member = store.FindMember(validate.Login, validate.MobilePhoneCountryId);
    // BusinessLogic.Services' MemberBusinessLogic goes on only after a 201.
    return new JsonAnswer(new ValidateMemberResult
    {
        Id = member?.Id,
        IsMobileValidated = member?.IsMobileValidated ?? false,
        IsEmailValidated = member?.IsEmailValidated ?? false,
        IsOnlineRegistered = member?.IsOnlineRegistered ?? false
    }, 201);
});

api.MapPost("auth/temporaryCode", async (HttpRequest request) =>
{
    var codeRequest = await Json.BodyAsync<PhoneTemporaryCodeRequest>(request);
    var phone = Store.Digits(codeRequest.PhoneNumber);
    if (phone.Length < 6) throw new ApiError(400, "A mobile number is required");
    // The app takes codes of 4 digits (SolbeLio's MobileNumberValidator.VerificationCodeLength).
    var code = RandomNumberGenerator.GetInt32(0, 10_000).ToString("D4");
    store.PhoneCodes[phone] = code;
    Console.WriteLine($"[sms] to {codeRequest.PhoneNumber}: your verification code is {code}");
    return new JsonAnswer(true);
});

api.MapPut("auth/temporaryCode", async (HttpRequest request) =>
{
    var validation = await Json.BodyAsync<PhoneTemporaryCodeValidationRequest>(request);
    return new JsonAnswer(store.PhoneCodes.TryGetValue(Store.Digits(validation.PhoneNumber), out var code) && code == validation.Token?.Trim());
});

api.MapGet("auth/releaseInfo", () => new JsonAnswer(new ReleaseInfo
{
    Version = store.Data.ApiVersion,
    BuildPlatform = "ApiServer stand-in",
    BuildConfiguration = "Release",
    Timestamp = started.ToString("O"),
    TargetEnvironment = "local"
}));

api.MapPost("auth/member/resendEmailConfirmation", async (HttpRequest request) =>
{
    var email = (await Json.BodyAsync<MemberEmailConfirmationRequestModel>(request)).MemberEmail;
    var member = store.FindMember(email, null);
    if (member is not null)
    {
        // The link the member opens to confirm the address (GET below, outside the app's API).
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        emailConfirmations[token] = (member.Id, member.Email!);
        Console.WriteLine($"[mail] to {email}: please confirm your e-mail address (member {member.Id}): {request.Scheme}://{request.Host}/confirmEmail/{token}");
    }

    return new JsonAnswer(member is not null);
});

// A confirmation link confirms the address it was sent to, while it is still the member's address.
app.MapGet("/confirmEmail/{token}", (string token) =>
{
    if (!emailConfirmations.Remove(token, out var sent) || !store.Members.TryGetValue(sent.MemberId, out var member)
        || !string.Equals(member.Email, sent.Email, StringComparison.OrdinalIgnoreCase))
        throw new ApiError(404, "This confirmation link is not valid");
    member.IsEmailValidated = true;
    Console.WriteLine($"[members] member {member.Id} confirmed the e-mail address {member.Email}");
    return Results.Text($"{member.Email} is confirmed.");
});

api.MapPost("auth/member/resendForgotPasswordEmail", async (HttpRequest request) =>
{
    var email = (await Json.BodyAsync<MemberForgotPasswordRequestModel>(request)).MemberEmail;
    var member = store.FindMember(email, null);
    if (member is not null) Console.WriteLine($"[mail] to {email}: a link to reset the password of member {member.Id}");
    return new JsonAnswer(member is not null);
});

// ------------------------------------------------------------------ LoyaltyAppService: loyaltyApp/..., terminals/VirtualBrands

api.MapGet("loyaltyApp", () => new JsonAnswer(store.Data.LoyaltyApp));

api.MapGet("loyaltyApp/memberSignUpPolicy", () => new JsonAnswer(store.Data.SignUpPolicy));

api.MapGet("loyaltyApp/introductionPages", (HttpRequest request) =>
    new JsonAnswer(Paged(store.Data.IntroductionPages.Where(page => StatusMatches(request, page.Status)).OrderBy(page => page.DisplayIndex), request)));

api.MapGet("loyaltyApp/promotions", (HttpRequest request) =>
{
    var locationNo = QueryInt(request, "locationNo");
    var location = locationNo is { } number ? store.Location(number) : null;
    // With a location, a promotion shows only when what it promotes is on that location's menu.
    var promotions = store.Data.Promotions.Where(promotion => StatusMatches(request, promotion.Status)
        && (location is null || (promotion.PromotionItems ?? []).All(item =>
            item.MenuFlowId is { } flowId ? store.FlowOnMenu(location, flowId) : item.ProductId is not { } productId || store.OnMenu(location, productId))));
    return new JsonAnswer(Paged(promotions, request));
});

api.MapGet("loyaltyApp/orderTypes", (HttpRequest request) =>
{
    // One path for two calls: with locationNo the types offered there, without it all of them.
    var locationNo = QueryInt(request, "locationNo");
    var types = locationNo is { } number ? store.Data.OrderTypes.Where(type => store.Location(number).OrderTypeIds.Contains(type.Id)) : store.Data.OrderTypes;
    return new JsonAnswer(types);
});

api.MapGet("loyaltyApp/reasons", () => new JsonAnswer(store.Data.ContactReasons));

api.MapPost("loyaltyApp/contactus", async (HttpRequest request) =>
{
    var entry = await Json.BodyAsync<ContactFormEntryModel>(request);
    if (store.Data.ContactReasons.All(reason => reason.Id != entry.ContactReasonId)) throw new ApiError(400, "Unknown contact reason");
    if (string.IsNullOrWhiteSpace(entry.Message)) throw new ApiError(400, "A message is required");
    entry.MemberId ??= store.Caller(request, false)?.Id;
    store.ContactEntries.Add(entry);
    Console.WriteLine($"[contact] {entry.Email}: {entry.Message}");
    if (entry.ConfirmReceivingContactFormWithEmail && !string.IsNullOrEmpty(entry.Email)) Console.WriteLine($"[mail] to {entry.Email}: we received your message");
    return new JsonAnswer(true);
});

api.MapGet("loyaltyApp/loyaltyPrograms", () => new JsonAnswer(store.Data.LoyaltyPrograms.Select(program => new LoyaltyProgramAppAssignmentModel
{
    Id = program.Id,
    LoyaltyAppId = store.Data.LoyaltyApp.Id,
    LoyaltyProgramId = program.Id,
    Type = program.Type,
    DisplayOrder = program.DisplayOrder,
    LoyaltyProgramAppMessages = program.Messages
})));

api.MapGet("terminals/VirtualBrands", () => new JsonAnswer(store.Data.VirtualBrands));

// ------------------------------------------------------------------ LocationService: terminals/...

api.MapGet("terminals/onlineOrderingLocations", (HttpRequest request) =>
{
    var dateToCheck = Store.ParseDate(request.Query["dateToCheck"]);
    var days = Store.Days(request.Query["duration"]);
    return new JsonAnswer(store.Data.Locations.Select(location => LocationModel(location, dateToCheck, days)));
});

api.MapGet("terminals/locations/{locationNo:int}/openingHours", (int locationNo, HttpRequest request) =>
{
    var location = store.Location(locationNo);
    var from = Store.ParseDate(request.Query["date"]) ?? Store.LocalNow(location.Info);
    var hours = Store.Hours(location, from, Store.Days(request.Query["duration"]))
        .Select(day => new OpeningHoursModel { DayOfWeek = day.Date.DayOfWeek, Date = day.Date, OpeningTime = day.Open, ClosingTime = day.Close, LocationId = locationNo });
    return new JsonAnswer(Paged(hours, request));
});

// ------------------------------------------------------------------ OnlineMenuService, MenuFlowService, ProductService

api.MapGet("OnlineMenu/locations/{locationNo:int}", (int locationNo, HttpRequest request) =>
{
    var location = store.Location(locationNo);
    var menuDate = Store.ParseDate(request.Query["menuDate"]);
    var includePrices = !string.Equals(request.Query["includePrices"], "false", StringComparison.OrdinalIgnoreCase);
    var menus = store.Menus(location).Where(menu => menuDate is not { } date
        || ((menu.DayOfWeek == ScheduleDay.Everyday || (int)menu.DayOfWeek == (int)date.DayOfWeek)
            && (menu.StartTime is null || date.TimeOfDay >= menu.StartTime) && (menu.EndTime is null || date.TimeOfDay < menu.EndTime)));
    return new JsonAnswer(menus.Select(menu => new OnlineMenuResponseModel
    {
        Id = menu.Id,
        Name = menu.Name,
        DayOfWeek = menu.DayOfWeek,
        StartTime = menu.StartTime,
        EndTime = menu.EndTime,
        Pages = menu.Pages.Select(page => new OnlineMenuPageResponseModel
        {
            Id = page.Id,
            Name = page.Name,
            Description = page.Description,
            DisplayIndex = page.DisplayIndex,
            ParentPageId = page.ParentPageId,
            Products = page.ProductIds.Select(productId => store.ProductById(productId)).OfType<ProductSeed>().Select((product, index) => MenuProduct(product, index, includePrices))
                .Concat(page.MenuFlowIds.Select(store.Flow).OfType<ApiService.DTO.MenuFlow.MenuFlowDetailsModel>().Select((flow, index) => MenuFlowItem(flow, page.ProductIds.Count + index, includePrices)))
                .ToList()
        }).ToList()
    }));
});

api.MapGet("menuFlows/{menuFlowId:int}/details/{locationNo:int}", (int menuFlowId, int locationNo) =>
{
    var flow = store.Flow(menuFlowId);
    // An upsell flow is offered with a product or another flow, and a reward's flow with the reward, not listed on the menu itself.
    if (flow is null || (!store.FlowOnMenu(store.Location(locationNo), menuFlowId) && !store.Data.Products.Any(product => product.UpsellMenuFlowId == menuFlowId)
        && !store.Data.MenuFlows.Any(other => other.UpsellMenuFlowId == menuFlowId) && !store.Data.Rewards.Any(reward => reward.MenuFlowId == menuFlowId)))
        throw new ApiError(404, $"Menu flow {menuFlowId} is not offered at location {locationNo}");
    return new JsonAnswer(flow);
});

api.MapGet("products/{productId:long}", (long productId) =>
{
    var (product, id, name, _) = store.Resolve(0, productId) ?? throw new ApiError(404, $"No product {productId}");
    return new JsonAnswer(new ProductModel
    {
        ProductId = id,
        Name = name,
        PLU = product.Sizes.FirstOrDefault(size => size.ProductId == id)?.Plu ?? product.Plu,
        ProductDescription = product.Description,
        POSDisplay = name,
        ProductInformation = product.Information
    });
});

api.MapGet("products/recipes/location/{locationNo:int}", (int locationNo, HttpRequest request) =>
{
    var location = store.Location(locationNo);
    // One recipe per product id asked for: a size is a product of its own (its id, PLU, name and price).
    return new JsonAnswer(QueryLongs(request, "productIDs").Distinct().Select(productId => store.ProductById(productId) is { } product ? store.Recipe(product, location, productId) : null).OfType<ProductRecipeModel>());
});

api.MapGet("lookup/productCategories", () => new JsonAnswer(store.Data.Categories));

// ------------------------------------------------------------------ MemberService, LoyaltyMemberService, NutritionalPreferencesService, MobileNotificationService

api.MapGet("members/uniqueCode/{uniqueCode}", (string uniqueCode, HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var bytes = new byte[uniqueCode.Length];
    var id = Convert.TryFromBase64String(uniqueCode, bytes, out var length) && long.TryParse(Encoding.UTF8.GetString(bytes, 0, length), out var value) ? value : 0;
    if (id != member.Id) throw new ApiError(404, "No such member");
    return new JsonAnswer(store.Model(member));
});

api.MapPut("members/my/personalData", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var update = await Json.BodyAsync<MemberProfileUpdateRequestModel>(request);
    if (!string.IsNullOrWhiteSpace(update.Email) && store.FindMember(update.Email, null) is { } owner && owner != member) throw new ApiError(400, "This e-mail address is already registered");
    if (!string.IsNullOrWhiteSpace(update.MobilePhone) && store.FindMember(update.MobilePhone, update.MobilePhoneCountryId) is { } phoneOwner && phoneOwner != member) throw new ApiError(400, "This mobile number is already registered");
    member.IsEmailValidated = update.IsEmailValidated && string.Equals(member.Email, update.Email, StringComparison.OrdinalIgnoreCase);
    member.FirstName = update.MemberName ?? member.FirstName;
    member.LastName = update.MemberSurname ?? member.LastName;
    member.Email = update.Email;
    member.Mobile = update.MobilePhone;
    member.CountryId = update.MobilePhoneCountryId;
    member.Birthday = update.Birthday;
    member.Sex = update.SexId ?? member.Sex;
    member.FavoriteLocationId = update.FavoriteLocationId;
    member.HomeLocationNo = update.HomeLocationNo;
    member.HomeVenueNo = update.HomeVenueNo;
    member.ReceivePromo = update.ReceivePromoAllowed;
    member.PushAllowed = update.MobilePushNotificationsAllowed;
    member.SmsAllowed = update.IsSMSMarketingAllowed;
    member.IsMobileValidated = update.IsMobileValidated;
    member.City = update.City;
    member.PostCode = update.PostCode;
    member.HasAccount = update.HasAccount;
    return new JsonAnswer(true);
});

api.MapDelete("members/my/personalData", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    store.Members.Remove(member.Id);
    foreach (var token in store.AccessTokens.Where(entry => entry.Value.MemberId == member.Id).Select(entry => entry.Key).ToList()) store.AccessTokens.Remove(token);
    foreach (var token in store.RefreshTokens.Where(entry => entry.Value.MemberId == member.Id).Select(entry => entry.Key).ToList()) store.RefreshTokens.Remove(token);
    Console.WriteLine($"[members] deleted member {member.Id}");
    return new JsonAnswer(true);
});

api.MapPut("members/my/changePassword", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var change = await Json.BodyAsync<ChangeMemberPasswordRequest>(request);
    if (change.OldPassword != member.Password) throw new ApiError(400, "The current password is incorrect");
    if (store.PasswordProblem(change.NewPassword) is { } problem) throw new ApiError(400, problem);
    member.Password = change.NewPassword;
    return new JsonAnswer(true);
});

api.MapGet("members/memberTiers", (HttpRequest request) => new JsonAnswer(Paged(store.Data.Tiers, request)));

api.MapGet("members/memberTiers/{tierId:int}", (int tierId) =>
    new JsonAnswer(store.Data.Tiers.FirstOrDefault(tier => tier.TierId == tierId) ?? throw new ApiError(404, $"No tier {tierId}")));

api.MapGet("members/my/RedeemablePoints", (HttpRequest request) => new JsonAnswer(new RedeemablePoints { Value = store.Caller(request, true)!.Points }));

api.MapGet("members/my/DiscountDollars", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var settings = store.Data.LoyaltyApp.DefaultDiscountDollarsSettings;
    return new JsonAnswer(new MemberDiscountDollarsModel
    {
        Balance = store.DiscountDollars(member),
        AccrualInfo = settings is null || settings.RequiredPoints <= 0 ? null : new AccrualInfoModel
        {
            Points = member.LifetimePoints % settings.RequiredPoints,
            RequiredPoints = settings.RequiredPoints,
            DollarsToBeEarned = settings.DollarsToBeEarned
        }
    });
});

api.MapGet("members/my/accountBalance", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    return new JsonAnswer(new MemberAccountBalanceModel { AvailableBalance = member.Wallet, CurrentBalance = member.Wallet });
});

api.MapGet("members/my/LoyaltyProgramsProducts", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    return new JsonAnswer(store.Data.LoyaltyPrograms.Select(program => new LoyaltyProgramBusinessModel
    {
        Id = program.Id,
        ProgramType = program.Type,
        ProgramName = program.Name,
        CurrentProductCount = member.ProgramProgress.GetValueOrDefault(program.Id),
        PurchaseQuantity = program.PurchaseQuantity,
        PurchaseQuantityToIssue = 1,
        DaysValid = program.DaysValid,
        DisplayOrder = program.DisplayOrder,
        ProductId = program.ProductId,
        PLU = store.ProductById(program.ProductId)?.Plu ?? 0,
        ProductDescription = store.ProductById(program.ProductId)?.Name,
        LoyaltyProgramAppMessages = program.Messages
    }));
});

api.MapGet("members/my/Rewards", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var includeRedeemed = string.Equals(request.Query["includeAlreadyRedeemed"], "true", StringComparison.OrdinalIgnoreCase);
    return new JsonAnswer(Rewards(member.Rewards.Where(reward => (includeRedeemed || !reward.Redeemed) && !(reward.Expiry < DateTime.Now))));
});

api.MapGet("members/my/Rewards/Active", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var now = Store.ParseDate(request.Query["timeOnDevice"]) ?? DateTime.Now;
    return new JsonAnswer(Rewards(member.Rewards.Where(reward => !reward.Redeemed && !(reward.Expiry <= now))));
});

api.MapGet("members/my/Rewards/redeemed", (HttpRequest request) =>
    new JsonAnswer(Rewards(store.Caller(request, true)!.Rewards.Where(reward => reward.Redeemed))));

api.MapGet("members/my/Rewards/expired", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var now = Store.ParseDate(request.Query["timeOnDevice"]) ?? DateTime.Now;
    return new JsonAnswer(Rewards(member.Rewards.Where(reward => !reward.Redeemed && reward.Expiry <= now)));
});

api.MapGet("members/my/FreeProducts", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var freeProducts = member.Rewards.Where(reward => reward.Template.Kind == "Product").Select(reward => new MemberFreeProductModel
    {
        FreeProductId = reward.Number,
        ProductId = reward.Template.ProductId ?? 0,
        PLU = store.ProductById(reward.Template.ProductId ?? 0)?.Plu,
        MemberId = member.Id,
        DateIssued = reward.Issued,
        ExpiryDate = reward.Expiry,
        IsRedeemed = reward.Redeemed,
        DateRedeemed = reward.RedeemedDate,
        ProductDescription = reward.Template.Description,
        POSDisplay = reward.Template.Name
    });
    return new JsonAnswer(Paged(freeProducts, request));
});

api.MapGet("members/FreeProducts/BaseAvailabilityCheck/{locationNo:int}", (int locationNo, HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var location = store.Location(locationNo);
    var ids = QueryLongs(request, "freeProductIds").ToHashSet();
    return new JsonAnswer(member.Rewards.Where(reward => ids.Contains(reward.Number) && reward.Template.Kind == "Product").Select(reward => new MemberFreeProductBaseAvailabilityModel
    {
        FreeProductId = (int)reward.Number,
        ProductId = reward.Template.ProductId ?? 0,
        State = store.OnMenu(location, reward.Template.ProductId ?? 0) ? ProductExclusionState.Available : ProductExclusionState.Unavailable,
        StockAmount = store.ProductById(reward.Template.ProductId ?? 0)?.StockQuantity
    }));
});

api.MapGet("members/my/Vouchers", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var vouchers = member.Rewards.Where(reward => reward.Template.Trigger == "Voucher").Select(reward => new MemberVoucherIssuedModel
    {
        MemberId = member.Id,
        VoucherId = (int)reward.Number,
        VoucherCode = reward.Template.Code,
        IssuedDate = reward.Issued,
        RedeemedDate = reward.RedeemedDate,
        RedeemedTransactionId = reward.OrderId,
        IsRedeemed = reward.Redeemed,
        ExpiryDate = reward.Expiry ?? DateTime.MaxValue,
        MemberCardNumber = long.TryParse(member.CardNumber, out var card) ? card : null
    });
    return new JsonAnswer(Paged(vouchers, request));
});

api.MapGet("members/my/PoolPoints", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    return new JsonAnswer(Paged(new[] { new MemberPointsPoolModel { Uid = member.Id, MemberId = member.Id, Balance = member.Points, PoolName = "Points", PoolId = 1 } }, request));
});

api.MapPost("members/my/Rewards/OneTime/Activate", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var code = (await Json.BodyAsync<SingleIssueRewardRequest>(request)).VoucherCode?.Trim();
    var template = store.Data.Rewards.FirstOrDefault(reward => reward.Trigger == "Voucher" && string.Equals(reward.Code, code, StringComparison.OrdinalIgnoreCase));
    // A voucher code works once per member.
    var successful = template is not null && member.Rewards.All(reward => reward.Template != template) && !(template.EndDate < DateTime.Now);
    if (successful) store.Issue(member, template!);
    return new JsonAnswer(new SingleIssueRewardResponse { Successful = successful });
});

api.MapGet("members/my/nutritionalPreferences", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    return new JsonAnswer(member.NutritionalPreferences.Select((preference, index) => new MemberNutritionalPreference { Id = index + 1, NutritionalPreferenceId = preference, MemberId = (int)member.Id }));
});

api.MapPost("members/my/nutritionalPreferences", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var update = await Json.BodyAsync<MemberNutritionalPreferencesUpdateModel>(request);
    var known = store.Data.LoyaltyApp.NutritionalPreferenceSetting?.Preferences?.Select(preference => preference.Id).ToHashSet() ?? [];
    var wanted = (update.MemberNutritionalPreferences ?? []).Distinct().ToList();
    if (wanted.Any(id => !known.Contains(id))) throw new ApiError(400, "Unknown nutritional preference");
    member.NutritionalPreferences = wanted;
    return new JsonAnswer(true);
});

api.MapGet("members/my/deliveryAddress", (HttpRequest request) => new JsonAnswer(store.Caller(request, true)!.Addresses));

api.MapPost("members/my/deliveryAddress", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var address = Address(await Json.BodyAsync<UpdateMemberDeliveryAddressRequestModel>(request), new MemberDeliveryAddressResponseModel { Id = store.NextId(), MemberId = member.Id });
    if (address.IsDefault || member.Addresses.Count == 0) SetDefaultAddress(member, address);
    member.Addresses.Add(address);
    return new JsonAnswer(address);
});

api.MapPut("members/my/deliveryAddress/{id:long}", async (long id, HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var address = member.Addresses.FirstOrDefault(address => address.Id == id);
    if (address is null) return new JsonAnswer(new MemberDeliveryAddressResponse { IsSuccess = false, ErrorMessage = $"No address {id}" });
    Address(await Json.BodyAsync<UpdateMemberDeliveryAddressRequestModel>(request), address);
    if (address.IsDefault) SetDefaultAddress(member, address);
    return new JsonAnswer(new MemberDeliveryAddressResponse { IsSuccess = true });
});

api.MapDelete("members/my/deliveryAddress/{id:long}", (long id, HttpRequest request) =>
{
    var removed = store.Caller(request, true)!.Addresses.RemoveAll(address => address.Id == id) > 0;
    return new JsonAnswer(new MemberDeliveryAddressResponse { IsSuccess = removed, ErrorMessage = removed ? null : $"No address {id}" });
});

api.MapDelete("mobileNotifications/push/tracking/{memberId:long}", (long memberId, HttpRequest request) =>
{
    var caller = store.Caller(request, false);
    // Only the member itself (or a signed-out device that held its tracking) may clear it.
    return new JsonAnswer(store.Members.ContainsKey(memberId) && (caller is null || caller.Id == memberId));
});

// ------------------------------------------------------------------ FavouriteItemService, FavouriteCombosService: favouriteOrders/...

api.MapGet("favouriteOrders/items", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var plus = QueryLongs(request, "favouriteItemsPlu").ToHashSet();
    var location = QueryInt(request, "locationNo") is { } number ? store.Location(number) : null;
    foreach (var item in member.FavouriteItems)
        item.State = store.Resolve(item.Plu) is { } found && (location is null || store.OnMenu(location, found.ProductId)) ? ProductExclusionState.Available : ProductExclusionState.Unavailable;
    return new JsonAnswer(member.FavouriteItems.Where(item => plus.Count == 0 || plus.Contains(item.Plu)));
});

api.MapPost("favouriteOrders/items", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var item = await Json.BodyAsync<MemberFavouriteItemModel>(request);
    var (product, _, _, price) = store.Resolve(item.Plu) ?? throw new ApiError(400, $"Unknown product PLU {item.Plu}");
    item.Id = store.NextId();
    item.MemberId = member.Id;
    item.Value = price + (item.MemberFavouriteItemAdditions ?? []).Sum(addition => (Store.IngredientPrice(product, addition.IngredientPlu) ?? 0) * Math.Max(1, addition.Qty))
                       + (item.MemberFavouriteItemSwaps ?? []).Sum(swap => Store.IngredientPrice(product, swap.NewPlu) ?? 0);
    member.FavouriteItems.Add(item);
    return new JsonAnswer(item);
});

api.MapDelete("favouriteOrders/items", (HttpRequest request) =>
    new JsonAnswer(store.Caller(request, true)!.FavouriteItems.RemoveAll(item => item.Id == QueryLong(request, "favouriteItemId")) > 0));

api.MapGet("favouriteOrders/combos", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var flows = QueryLongs(request, "menuFlowIds").ToHashSet();
    var location = QueryInt(request, "locationNo") is { } number ? store.Location(number) : null;
    foreach (var combo in member.FavouriteCombos)
        combo.State = store.Flow(combo.MenuFlowId) is not null && (location is null || store.FlowOnMenu(location, combo.MenuFlowId)) ? ProductExclusionState.Available : ProductExclusionState.Unavailable;
    return new JsonAnswer(member.FavouriteCombos.Where(combo => flows.Count == 0 || flows.Contains(combo.MenuFlowId)));
});

api.MapPost("favouriteOrders/combos", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var combo = await Json.BodyAsync<MemberFavouriteComboModel>(request);
    var flow = store.Flow(combo.MenuFlowId) ?? throw new ApiError(400, $"Unknown menu flow {combo.MenuFlowId}");
    combo.Id = store.NextId();
    combo.MemberId = member.Id;
    combo.Name ??= flow.CustomerFriendlyName ?? flow.MenuFlowName;
    combo.Value = (flow.OverridePrice ?? 0) + (combo.MemberFavouriteComboItems ?? []).Sum(item =>
        flow.Pages?.SelectMany(page => page.Products ?? []).FirstOrDefault(option => option.Plu == item.Plu)?.OverridenPrice ?? 0);
    member.FavouriteCombos.Add(combo);
    return new JsonAnswer(combo);
});

api.MapDelete("favouriteOrders/combos", (HttpRequest request) =>
    new JsonAnswer(store.Caller(request, true)!.FavouriteCombos.RemoveAll(combo => combo.Id == QueryLong(request, "favouriteComboId")) > 0));

// ------------------------------------------------------------------ OnlineOrderService: onlineOrders/..., members/my/onlineOrders

api.MapGet("onlineOrders/orderTypes", () => new JsonAnswer(store.Data.OrderTypes));

api.MapPost("onlineOrders/Recalculate", async (HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var order = await Json.BodyAsync<OnlineOrderBusinessModel>(request);
    return new JsonAnswer(store.Price(order, member, QueryBool(request, "shouldCalculatePoints"), QueryBool(request, "shouldCalculatePointsToAccrue")));
});

api.MapPost("onlineOrders/requestDiscountDollars", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var body = await Json.ObjectAsync(request);
    var order = body.Get<OnlineOrderBusinessModel>("Basket") ?? throw new ApiError(400, "Basket is required");
    order.DiscountDollarsPaymentsRequest = new DiscountDollarsPaymentsRequest { Amount = body.Get<decimal>("Amount") };
    return new JsonAnswer(store.Price(order, member, false, false));
});

api.MapPost("onlineOrders/requestPointsRedemption", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var body = await Json.ObjectAsync(request);
    var order = body.Get<OnlineOrderBusinessModel>("Order") ?? throw new ApiError(400, "Order is required");
    order.PointsRedemptionRequest = null;
    store.Price(order, member, true, false);
    if (!string.Equals(body.Get<string>("RequestedPointsPaymentType"), "None", StringComparison.OrdinalIgnoreCase) && body.Get<string>("RequestedPointsPaymentType") != "1")
    {
        // As many points as the member has, up to what is left to pay.
        var left = order.TotalLeftToPay ?? 0;
        var points = Math.Min(member.Points, store.Data.PointValue > 0 ? Math.Ceiling(left / store.Data.PointValue) : 0);
        order.PointsRedemptionRequest = new PointsRedemptionRequest
        {
            AppliedBehaviour = PointsPaymentAppliedBehaviourEnum.MaxPointsPayment,
            OrderAmountToBePaidByPoints = new PointsCost { Points = points, MoneyEquivalent = Math.Min(Math.Round(points * store.Data.PointValue, 2), left) }
        };
        store.Price(order, member, false, true);
        order.PointsCalculationResult = store.PointsFor(member, order.PointsRedemptionRequest.OrderAmountToBePaidByPoints.MoneyEquivalent);
    }
    return new JsonAnswer(order);
});

api.MapPost("onlineOrders/calculatePointsRedemption", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var command = await Json.BodyAsync<CalculatePointsRedemptionCommand>(request);
    var order = command.Order ?? throw new ApiError(400, "Order is required");
    order.PointsRedemptionRequest = null;
    var left = store.Price(order, member, false, false).TotalLeftToPay ?? 0;
    var pointValue = store.Data.PointValue;
    var maxPoints = Math.Min(member.Points, pointValue > 0 ? Math.Ceiling(left / pointValue) : 0);
    var points = Math.Min(maxPoints, command.GivenPointsValue ?? (pointValue > 0 ? Math.Ceiling((command.GivenMoneyValue ?? 0) / pointValue) : 0));
    return new JsonAnswer(new CalculatePointsRedmeptionModel
    {
        ConversionResult = new PointsCost { Points = points, MoneyEquivalent = Math.Min(Math.Round(points * pointValue, 2), left) },
        MaximumPermissibleValue = new PointsCost { Points = maxPoints, MoneyEquivalent = Math.Min(Math.Round(maxPoints * pointValue, 2), left) }
    });
});

api.MapPost("onlineOrders/ConfirmPreparationTime", async (HttpRequest request) =>
{
    var order = await Json.BodyAsync<OnlineOrderBusinessModel>(request);
    var location = store.Location(order.PickupLocation);
    // The earliest pick-up is the location's minimum pick-up time from now.
    var earliest = DateTime.Now.AddMinutes(location.Info.MinimumPickupTime);
    order.DesiredPickUpDate = order.PickUpDate > earliest ? order.PickUpDate : earliest;
    order.EstimatedPreparationTimeInMinutes = location.Info.OnlineOrderDefaultPreparationTimeInMinutes;
    return new JsonAnswer(order);
});

api.MapPost("onlineOrders/QuoteDelivery", async (HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var quote = await Json.BodyAsync<QuoteDeliveryRequestModel>(request);
    var order = quote.Order ?? throw new ApiError(400, "Order is required");
    var distance = DeliveryDistance(order);
    store.Price(order, member, false, false);
    // The delivery surcharges are the quoted provider's.
    order.Surcharges = order.Surcharges.Select(surcharge => surcharge with { DeliveryProvider = quote.DeliveryProvider }).ToList();
    order.DeliveryDetails.EstimatedDeliveryTimeInMinutes = (int)Math.Ceiling(10 + 3 * distance);
    order.DeliveryDetails.ExternalQuoteId = $"Q{store.NextId()}";
    return new JsonAnswer(order);
});

api.MapPost("onlineOrders", async (HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var order = await Json.BodyAsync<OnlineOrderDetailedBusinessModel>(request);
    if (member is null && order.PartialMember is null) throw new ApiError(400, "A guest order needs the guest's details");
    if (order.IsDelivery) DeliveryDistance(order);
    order.Id = store.NextId();
    // Each item gets its own id, as the backend's; a meal part the app did not link keeps 0.
    foreach (var item in order.Items ?? []) item.Id = store.NextId();
    order.AccessToken = Guid.NewGuid();
    order.MemberId = member?.Id;
    order.AddedDate = DateTime.Now;
    order.OrderedDate ??= order.AddedDate;
    order.DisplayNumber = (int)(order.Id % 1000);
    order.Status = OnlineOrderStatus.Created;
    store.Price(order, member, false, true);
    var orderType = store.Data.OrderTypes.FirstOrDefault(type => type.Id == order.OrderTypeId);
    if (orderType?.MinimumOrderValue is { } minimum && order.TotalSaleValueInitial < minimum) throw new ApiError(400, $"{orderType.MinimumOrderValueName ?? "Minimum order"}: {minimum:0.00}");
    if (member is not null)
    {
        order.MemberFirstName = member.FirstName;
        order.MemberLastName = member.LastName;
        order.MemberMobilePhone = member.Mobile;
        order.Barcode = member.CardNumber;
    }

    var record = new OrderRecord { Model = order };
    store.Orders[order.Id] = record;
    if (member is not null && order.PointsRedemptionRequest?.OrderAmountToBePaidByPoints is { Points: > 0 } byPoints)
    {
        // Points asked for on the order are taken when it is placed.
        member.Points -= byPoints.Points;
        store.AddPayment(record, new Payment { Kind = "Points", OrderId = order.Id, Amount = byPoints.MoneyEquivalent, Points = byPoints.Points, Approved = true });
        order.PointsRedemptionSummary = new PointsRedemptionSummary { PointsSpentTotal = byPoints.Points, MoneyEquivalentTotal = byPoints.MoneyEquivalent, PointsTransactions = [new PointsTransaction { PointsCost = byPoints, PoolMemberBalanceId = member.Id }] };
    }
    if (order.TotalLeftToPay == 0) store.Settle(record);
    Console.WriteLine($"[orders] order {order.Id} placed at location {order.PickupLocation}, total {order.TotalSaleValueFinal:0.00}, left to pay {order.TotalLeftToPay:0.00}");
    return new JsonAnswer(order, 201);
});

api.MapGet("onlineOrders/{id:long}/status", (long id, HttpRequest request) => new JsonAnswer(Store.Status(Order(id, request))));

api.MapPatch("onlineOrders/{id:long}/cancel", (long id, HttpRequest request) =>
{
    var record = Order(id, request);
    var status = Store.Status(record);
    if (status is OnlineOrderStatus.Canceled or OnlineOrderStatus.Finalized or OnlineOrderStatus.SentToKitchen) return new JsonAnswer(false);
    record.Canceled = true;
    record.Model.CanceledDate = DateTime.Now;
    // Points and wallet money taken for the order go back to the member.
    if (record.Model.MemberId is { } memberId && store.Members.TryGetValue(memberId, out var member))
    {
        foreach (var payment in record.Payments.Where(payment => payment.Approved))
        {
            if (payment.Kind == "Points") member.Points += payment.Points;
            if (payment.Kind == "Account") member.Wallet += payment.Amount;
        }
    }
    Console.WriteLine($"[orders] order {id} canceled{(request.Query["sendNotification"] == "True" ? ", customer notified" : "")}");
    return new JsonAnswer(true);
});

api.MapGet("members/my/onlineOrders", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var statuses = QueryLongs(request, "statuses").ToHashSet();
    var locations = QueryLongs(request, "locationNo").ToHashSet();
    var placedBefore = Store.ParseDate(request.Query["datePlacedBefore"]);
    var placedAfter = Store.ParseDate(request.Query["datePlacedAfter"]);
    var orders = store.Orders.Values.Where(record => record.Model.MemberId == member.Id)
        .Where(record => statuses.Count == 0 || statuses.Contains((long)Store.Status(record)))
        .Where(record => locations.Count == 0 || locations.Contains(record.Model.PickupLocation))
        .Where(record => (placedBefore is null || record.Model.AddedDate < placedBefore) && (placedAfter is null || record.Model.AddedDate > placedAfter))
        .OrderByDescending(record => record.Model.AddedDate)
        .Select(record => { record.Model.Status = Store.Status(record); return record.Model; });
    return new JsonAnswer(Paged(orders, request));
});

api.MapGet("onlineOrders/{accessToken:guid}/TransactionHistory", (Guid accessToken) =>
{
    var record = store.Orders.Values.FirstOrDefault(order => order.Model.AccessToken == accessToken) ?? throw new ApiError(404, "No such order");
    // Statuses by name: the app waits for "Success".
    string State(Payment payment) => payment.Approved ? "Success" : "Failed";
    return new JsonAnswer(new
    {
        PaymentProviderTransactions = record.Payments.Where(payment => payment.Kind == "Card").Select(payment => new
        {
            payment.TransactionId, CardType = payment.CardType, TransactionStatus = State(payment), payment.Amount,
            UserFriendlyErrorMessage = payment.Error, CreatedDate = payment.Created, PaymentProvider = payment.Provider
        }),
        OnlineOrderAccountChargeTransactions = record.Payments.Where(payment => payment.Kind == "Account").Select(payment => new
        {
            payment.TransactionId, TransactionStatus = State(payment), payment.Amount, UserFriendlyErrorMessage = payment.Error, CreatedDate = payment.Created
        }),
        OnlineOrderPayByPointsTransactions = record.Payments.Where(payment => payment.Kind == "Points").Select(payment => new
        {
            PointsRedemptionTransactionId = payment.TransactionId.ToString(), OrderTransactionStatus = State(payment), AmountInDollars = payment.Amount,
            AmountInPoints = payment.Points, UserFriendlyErrorMessage = payment.Error, CreatedDate = payment.Created
        })
    });
});

api.MapPost("onlineOrders/{id:long}/payByPoints", async (long id, HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var record = Order(id, request);
    var text = await Json.TextAsync(request);
    var command = string.IsNullOrWhiteSpace(text) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<PayByPointsCommandModel>(text, Json.In);
    var pointValue = store.Data.PointValue;
    var left = record.Model.TotalLeftToPay ?? 0;
    // Without a body the old call: the whole order in points. With one: the points it names.
    var points = command is null ? Math.Ceiling(left / pointValue) : command.PointsAmount ?? Math.Ceiling((command.MoneyEquivalent ?? 0) / pointValue);
    var already = record.Payments.FirstOrDefault(payment => payment.Kind == "Points" && payment.Approved && payment.Points == points);
    var payment = already ?? new Payment { Kind = "Points", OrderId = id, Points = points, Amount = Math.Min(Math.Round(points * pointValue, 2), left) };
    if (already is null)
    {
        payment.Approved = points > 0 && member.Points >= points;
        payment.Error = payment.Approved ? null : "Not enough points";
        if (payment.Approved) member.Points -= points;
        store.AddPayment(record, payment);
    }
    if (command is null)
    {
        if (!payment.Approved) throw new ApiError(400, payment.Error!);
        return new JsonAnswer(new[] { new PointsRedeemedModel { PoolMemberBalanceId = member.Id, Value = payment.Points, MoneyValue = payment.Amount } });
    }
    return new JsonAnswer(new PayByPointsResponseModel { TransactionId = payment.TransactionId });
});

api.MapPost("onlineOrders/upsells", async (HttpRequest request) =>
{
    var order = await Json.BodyAsync<OnlineOrderBusinessModel>(request);
    var plu = QueryLong(request, "plu");
    var inOrder = (order.Items ?? []).Select(item => item.PLU).ToHashSet();
    var plus = plu != 0 ? [plu] : inOrder;
    var upsells = plus.Select(itemPlu => store.Resolve(itemPlu)?.Product.UpsellMenuFlowId).OfType<int>().Distinct().Select(store.Flow).OfType<ApiService.DTO.MenuFlow.MenuFlowDetailsModel>()
        .Select(flow => new MenuFlowUpsellModel
        {
            UpsellMenuFlowId = flow.MenuFlowId,
            AvailableUpsellProducts = (flow.Pages ?? []).SelectMany(page => (page.Products ?? []).Where(option => !inOrder.Contains(option.Plu)).Select(option => new MenuFlowUpsellProductModel
            {
                ProductId = option.ProductId,
                Plu = option.Plu,
                Name = option.ProductName,
                Description = store.Resolve(option.Plu)?.Product.Description,
                Kilojoules = store.Resolve(option.Plu)?.Product.Kilojoules,
                PromptText = page.UpsellText,
                Price = option.OverridenPrice ?? store.Resolve(option.Plu)?.Price ?? 0,
                CanCustomise = store.Resolve(option.Plu)?.Product is { } product && (product.DefaultIngredients.Count > 0 || product.OptionalGroups.Count > 0)
            })).ToList()
        }).Where(upsell => upsell.AvailableUpsellProducts.Any());
    return new JsonAnswer(upsells);
});

api.MapPost("onlineOrders/{id:long}/CreateDelivery", async (long id, HttpRequest request) =>
{
    var record = Order(id, request);
    var delivery = await Json.BodyAsync<CreateDeliveryRequestModel>(request);
    if (!record.Model.IsDelivery) throw new ApiError(400, "Not a delivery order");
    if (record.PaidAt is null) throw new ApiError(400, "The order is not paid");
    record.Model.DeliveryDetails.TrackingGuid ??= Guid.NewGuid();
    Console.WriteLine($"[delivery] order {id} booked with {delivery.DeliveryProvider}");
    return new JsonAnswer(new DeliveryRequestResponseModel { DeliveryStatus = DeliveryStatus.Pending, TrackingUrl = $"{{server}}/track/{record.Model.DeliveryDetails.TrackingGuid}" });
});

api.MapPost("onlineOrders/sendOrderConfirmationEmail", async (HttpRequest request) =>
    new JsonAnswer(Mail(Order((await Json.BodyAsync<OnlineOrderEmailConfirmationRequestModel>(request)).OnlineOrderId, request), "confirmation")));

api.MapPost("onlineOrders/sendOnlineOrderReceiptEmail", async (HttpRequest request) =>
    new JsonAnswer(Mail(Order((await Json.ObjectAsync(request)).Get<long>("OnlineOrderId"), request), "receipt")));

api.MapPost("onlineOrders/{id:long}/message", async (long id, HttpRequest request) =>
{
    var record = Order(id, request);
    var message = await Json.BodyAsync<KmsMessage>(request);
    var setup = store.Location(record.Model.PickupLocation).Info.MessageOnArrivalSetup;
    var required = (setup?.DetailsToCollect ?? []).Where(detail => detail.IsRequired && detail.OrderTypesIDs.Contains(record.Model.OrderTypeId));
    if (required.Any(detail => (message.Details ?? []).All(given => given.DetailToCollectId != detail.Id || string.IsNullOrWhiteSpace(given.ProvidedValue)))) return new JsonAnswer(false);
    record.Messages.Add(string.Join(", ", (message.Details ?? []).Select(detail => $"{detail.DetailToCollectId}={detail.ProvidedValue}")));
    Console.WriteLine($"[kitchen] order {id}: customer arrived ({record.Messages[^1]})");
    return new JsonAnswer(true);
});

// ------------------------------------------------------------------ CreditCardService: OnlineOrders/{id}/pay, payments/..., members/my/creditCards

api.MapPost("OnlineOrders/{id:long}/pay", async (long id, HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var record = Order(id, request);
    var execute = await Json.BodyAsync<ExecutePaymentModel>(request);
    var (card, error) = store.PaymentCard(member, execute.PaymentAccountId, execute.Token);
    var left = record.Model.TotalLeftToPay ?? 0;
    if (card is not null && (execute.Amount <= 0 || execute.Amount > left)) error = $"Amount {execute.Amount:0.00} does not match {left:0.00} left to pay";
    if (record.Canceled) error = "The order is canceled";
    var payment = new Payment { Kind = "Card", OrderId = id, Amount = execute.Amount, Approved = error is null, Error = error, CardType = card?.Type, Provider = execute.PaymentProvider };
    store.AddPayment(record, payment);
    Console.WriteLine($"[payments] order {id}: {execute.Amount:0.00} by card {(payment.Approved ? "approved" : "declined: " + error)}");
    return new JsonAnswer(new PaymentResponse { TransactionId = payment.TransactionId });
});

api.MapGet("payments/{transactionId:guid}", (Guid transactionId) =>
{
    var payment = store.Transactions.GetValueOrDefault(transactionId) ?? throw new ApiError(404, "No such transaction");
    // By name: the app waits while it is Pending and takes only Success as paid.
    return new JsonAnswer(new { TransactionId = transactionId, Status = payment.Approved ? "Success" : "Failed" });
});

api.MapGet("payments/cardConnect/settings/{locationNo:int}", (int locationNo) =>
{
    var location = store.Location(locationNo);
    var defaults = store.Data.LoyaltyApp.AppSettings.DefaultCardConnectSettings ?? throw new ApiError(404, "CardConnect is not set up");
    return new JsonAnswer(new CardConnectSettingsResponse { ApiUrl = defaults.ApiUrl, MerchantID = location.Info.MerchantID ?? defaults.MerchantID, IsAvsEnabled = defaults.IsAvsEnabled });
});

api.MapPost("payments/paymentExpress/session", async (HttpRequest request) =>
{
    var body = await Json.ObjectAsync(request);
    var locationNo = body.Get<int?>("LocationNo");
    if (locationNo is { } number) store.Location(number);
    var sessionId = Guid.NewGuid().ToString("N");
    store.WindcaveSessions[sessionId] = (locationNo, null);
    return new JsonAnswer(new WindcavePurchaseSessionSettings
    {
        AjaxPostUrl = $"{{server}}/api/v1/windcave/sessions/{sessionId}/ajaxPost",
        FormPostUrl = $"{{server}}/api/v1/windcave/sessions/{sessionId}/formPost",
        SessionToken = sessionId
    });
});

api.MapGet("payments/paymentExpress/session", (HttpRequest request) =>
{
    var sessionId = request.Query["sessionId"].ToString();
    if (!store.WindcaveSessions.TryGetValue(sessionId, out var session)) throw new ApiError(404, "No such session");
    var card = session.Token is null ? null : store.GatewayTokens[session.Token];
    return new JsonAnswer(new WindcaveSessionResponse { CardId = session.Token, NiceName = card is null ? null : $"{card.Type} ending {card.Last4}", IsTransactionAuthorized = card is not null });
});

api.MapGet("members/my/creditCards", (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    return new JsonAnswer(Paged(member.Cards.Select(card => new CreditCardBusinessModel { Id = card.Id, ExpirationDate = card.Expiry, DisplayName = card.DisplayName, CardType = card.Type, PaymentProvider = card.Provider }), request));
});

api.MapPost("members/my/creditCards", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var command = await Json.BodyAsync<CreatePaymentAccountCommand>(request);
    var (card, error) = store.PaymentCard(member, null, command.Token);
    if (card is null) throw new ApiError(400, error!);
    var saved = new SavedCard(store.NextId(), command.Token, card.Expiry, string.IsNullOrEmpty(command.NiceName) ? $"•••• {card.Last4}" : command.NiceName, card.Type, command.PaymentProvider);
    member.Cards.Add(saved);
    return new JsonAnswer(new CreditCardBusinessModel { Id = saved.Id, ExpirationDate = saved.Expiry, DisplayName = saved.DisplayName, CardType = saved.Type, PaymentProvider = saved.Provider });
});

api.MapDelete("members/my/creditCards/{cardId:long}", (long cardId, HttpRequest request) =>
    new JsonAnswer(new CreditCardRemoveResponse { IsSuccess = store.Caller(request, true)!.Cards.RemoveAll(card => card.Id == cardId) > 0 }));

// ------------------------------------------------------------------ AccountProviderService: accountProvider/..., onlineOrders/{id}/accountCharge

api.MapPost("accountProvider/topUp/validateGiftCard", async (HttpRequest request) =>
{
    store.Caller(request, true);
    var giftCard = GiftCard(await Json.ObjectAsync(request));
    return new JsonAnswer(new ValidateGiftCardResponse { Balance = giftCard.Balance });
});

api.MapPost("accountProvider/topUp/giftCard", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var giftCard = GiftCard(await Json.ObjectAsync(request));
    var moved = giftCard.Balance;
    member.Wallet += moved;
    giftCard.Balance = 0;
    Console.WriteLine($"[wallet] member {member.Id} topped up {moved:0.00} from gift card, balance {member.Wallet:0.00}");
    return new JsonAnswer(new GiftCardAccountTopUpResponseModel { IsSuccess = moved > 0 });
});

api.MapPost("accountProvider/topUp/creditCard", async (HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var execute = (await Json.ObjectAsync(request)).Get<ExecutePaymentModel>("PaymentRequest") ?? throw new ApiError(400, "PaymentRequest is required");
    var (card, error) = store.PaymentCard(member, execute.PaymentAccountId, execute.Token);
    if (card is not null && execute.Amount <= 0) error = "The amount must be positive";
    var payment = new Payment { Kind = "TopUp", Amount = execute.Amount, Approved = error is null, Error = error, CardType = card?.Type, Provider = execute.PaymentProvider };
    store.Transactions[payment.TransactionId] = payment;
    if (payment.Approved) member.Wallet += execute.Amount;
    Console.WriteLine($"[wallet] member {member.Id} top-up {execute.Amount:0.00} by card {(payment.Approved ? "approved" : "declined: " + error)}, balance {member.Wallet:0.00}");
    return new JsonAnswer(new ExecuteTransactionResponseModel { TransactionId = payment.TransactionId });
});

api.MapPost("onlineOrders/{id:long}/accountCharge", async (long id, HttpRequest request) =>
{
    var member = store.Caller(request, true)!;
    var record = Order(id, request);
    var amount = (await Json.ObjectAsync(request)).Get<decimal>("Amount");
    var left = record.Model.TotalLeftToPay ?? 0;
    var error = amount <= 0 || amount > left ? $"Amount {amount:0.00} does not fit {left:0.00} left to pay" : amount > member.Wallet ? "Not enough money in the wallet" : null;
    var payment = new Payment { Kind = "Account", OrderId = id, Amount = amount, Approved = error is null, Error = error };
    if (payment.Approved) member.Wallet -= amount;
    store.AddPayment(record, payment);
    // By name: the app takes only "Success" as paid.
    return new JsonAnswer(new { Status = payment.Approved ? "Success" : "Failed" });
});

// ------------------------------------------------------------------ DeliveryAddressProviderService: addressProvider/...

api.MapPost("addressProvider/autocomplete", async (HttpRequest request) =>
{
    var words = ((await Json.BodyAsync<AutocompleteAddressRequest>(request)).Query ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
    return new JsonAnswer(new AddressSuggestionsModel
    {
        AddressSuggestions = store.Data.Addresses.Where(address => words.Length > 0 && words.All(word => address.FormattedAddress.Contains(word, StringComparison.OrdinalIgnoreCase))).ToList()
    });
});

api.MapPost("addressProvider/reverseGeocoding", async (HttpRequest request) =>
{
    var point = (await Json.BodyAsync<ReverseGeocodingRequest>(request)).Geolocation ?? throw new ApiError(400, "Geolocation is required");
    return new JsonAnswer(new AddressSuggestionsModel
    {
        AddressSuggestions = store.Data.Addresses.Where(address => address.StructuredAddress?.Geolocation is not null).Select(address => (address, km: Kilometres(point.Latitude, point.Longitude, address.StructuredAddress.Geolocation.Latitude, address.StructuredAddress.Geolocation.Longitude)))
            .Where(near => near.km <= 2).OrderBy(near => near.km).Take(3).Select(near => near.address).ToList()
    });
});

api.MapPost("addressProvider/validate", async (HttpRequest request) =>
{
    var id = (await Json.BodyAsync<ValidateAddressRequest>(request)).AddressId;
    var address = store.Data.Addresses.FirstOrDefault(address => address.AddressId == id) ?? throw new ApiError(404, "Unknown address");
    return new JsonAnswer(new ValidateAddressResponse { FormattedAddress = address.FormattedAddress, StructuredAddress = address.StructuredAddress });
});

// ------------------------------------------------------------------ CustomerSurveyService: customerSurveys/...

api.MapGet("customerSurveys", (HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var surveys = store.Data.Surveys.Where(survey => survey.Status == CustomerSurveyStatusType.Published
        && (survey.Assignments ?? []).Any(assignment => assignment.AppId == store.Data.LoyaltyApp.Id)
        && (survey.TargetedCustomers == CustomerSurveyTargetedCustomers.All || (survey.TargetedCustomers == CustomerSurveyTargetedCustomers.RegisteredMembersOnly) == (member is not null))).ToList();
    // Each rule's current count is the caller's: their orders placed (paid) or finalised since they last answered the survey.
    foreach (var survey in surveys)
    {
        var answered = store.SurveyResponses.Where(response => response.CustomerSurveyId == survey.Id && member is not null && response.MemberId == member.Id)
            .Select(response => (DateTime?)response.ResponseDate).Max();
        var orders = store.Orders.Values.Where(record => member is not null && record.Model.MemberId == member.Id && record.PaidAt > answered.GetValueOrDefault()).ToList();
        foreach (var rule in survey.TriggerRules ?? [])
        {
            rule.TriggerCurrentCount = rule.TriggerEvent switch
            {
                CustomerSurveyTriggerEvent.OrderPlaced => orders.Count,
                CustomerSurveyTriggerEvent.OrderFinalized => orders.Count(record => Store.Status(record) == OnlineOrderStatus.Finalized),
                _ => 0
            };
        }
    }
    return new JsonAnswer(Paged(surveys, request));
});

api.MapPost("customerSurveys/surveyResponse", async (HttpRequest request) =>
{
    var member = store.Caller(request, false);
    var input = await Json.BodyAsync<CustomerSurveyResponseInputModel>(request);
    var survey = store.Data.Surveys.FirstOrDefault(survey => survey.Id == input.CustomerSurveyId) ?? throw new ApiError(404, "No such survey");
    var answers = (input.ResponseAnswers ?? []).ToList();
    foreach (var question in survey.Questions ?? [])
    {
        var given = answers.Where(answer => answer.CustomerSurveyQuestionId == question.Id).ToList();
        // An empty answer set is the member closing the survey: kept as their dismissal, so it is not asked again.
        if (question.IsRequired && given.Count == 0 && answers.Count > 0) throw new ApiError(400, $"\"{question.CustomerFriendlyQuestion}\" needs an answer");
        if (question.RatingMinValue is { } min && question.RatingMaxValue is { } max
            && given.Any(answer => !int.TryParse(answer.SelectedQuestionAnswerValue, out var rating) || rating < min || rating > max))
            throw new ApiError(400, $"\"{question.CustomerFriendlyQuestion}\" takes a rating from {min} to {max}");
    }
    var responseId = store.NextId();
    var response = new CustomerSurveyResponseModel
    {
        Id = responseId,
        CustomerSurveyId = survey.Id,
        TransactionId = input.TransactionId,
        MemberId = member?.Id,
        ResponseDate = DateTime.Now,
        ResponseAnswers = answers.Select(answer => new CustomerSurveyResponseAnswerModel
        {
            Id = store.NextId(), SurveyResponseId = responseId, SelectedQuestionAnswerId = answer.SelectedQuestionAnswerId,
            SelectedQuestionAnswerValue = answer.SelectedQuestionAnswerValue, CustomerSurveyQuestionId = answer.CustomerSurveyQuestionId
        }).ToList()
    };
    store.SurveyResponses.Add(response);
    return new JsonAnswer(response);
});

// ------------------------------------------------------------------ ImageTaskApiService: images/...

api.MapGet("images/{kind}/{id}", (string kind, string id) =>
{
    // Single images answer the address itself; MenuFlows/{id} answers a page of one.
    var url = ImageUrl(kind, id) ?? throw new ApiError(404, $"No {kind} image {id}");
    return kind.Equals("MenuFlows", StringComparison.OrdinalIgnoreCase) || kind.Equals("onlineMenuPageProducts", StringComparison.OrdinalIgnoreCase)
        ? new JsonAnswer(new Page<ImageUrlModel>(1, 1, [new ImageUrlModel { ParentId = long.Parse(id), ImageUrl = url }]))
        : new JsonAnswer(url);
});

api.MapGet("images/{kind?}", (string? kind, HttpRequest request) =>
{
    // The ids come under a key that differs per kind (locationIds, productIds, pageId, programIds, MenuFlows, ...).
    var ids = request.Query.Where(query => query.Key is not ("width" or "height" or "imageType")).SelectMany(query => query.Value).OfType<string>();
    var images = ids.Select(id => (id, url: ImageUrl(kind ?? "MenuFlows", id))).Where(image => image.url is not null)
        .Select(image => new ImageUrlModel { ParentId = long.TryParse(image.id, out var parent) ? parent : null, ImageUrl = image.url! }).ToList();
    return kind is "Products" or "products" ? new JsonAnswer(new Page<ImageUrlModel>(1, Math.Max(1, images.Count), images)) : new JsonAnswer(images);
});

// ------------------------------------------------------------------ card gateways (the addresses the loyalty app settings give)

app.MapPost("/cardsecure/api/v1/ccn/tokenize", async (HttpRequest request) =>
{
    // CardConnect CardSecure: {account, cvv, expiry} in, {message, errorcode, token} out; errorcode 0 is approval.
    var body = await Json.ObjectAsync(request);
    if (body.Get<string>("encryptionhandler") is { } handler)
        return new JsonAnswer(new { message = $"{handler} tokens are not accepted here", errorcode = 35, token = (string?)null });
    // expiry as the app sends it (yyyyMM) or as CardSecure documents it (MMyy).
    var expiry = body.Get<string>("expiry") ?? "";
    var digits = int.TryParse(expiry, out var number) ? number : 0;
    var (year, month) = expiry.Length == 6 ? (digits / 100, digits % 100) : expiry.Length == 4 ? (2000 + digits % 100, digits / 100) : (0, 0);
    var (token, error) = store.Tokenize(body.Get<string>("account"), year, month);
    return new JsonAnswer(new { message = error ?? "", errorcode = error is null ? 0 : 14, token });
});

app.MapPost("/api/v1/windcave/sessions/{sessionId}/ajaxPost", async (string sessionId, HttpRequest request) =>
{
    // Windcave's AJAX post of the card: the links point at the success or the error callback address.
    if (!store.WindcaveSessions.TryGetValue(sessionId, out var session)) throw new ApiError(404, "No such session");
    var card = (await Json.BodyAsync<WindcaveValidateCardRequestModel>(request)).Card ?? throw new ApiError(400, "card is required");
    var (token, error) = store.Tokenize(card.CardNumber, 2000 + (int.TryParse(card.DateExpiryYear, out var year) ? year % 100 : -2000), int.TryParse(card.DateExpiryMonth, out var month) ? month : 0);
    store.WindcaveSessions[sessionId] = (session.LocationNo, token);
    var settings = store.Data.LoyaltyApp.AppSettings;
    var callback = token is null ? settings.PaymentExpressTokenizationErrorCalbackUrl : settings.PaymentExpressTokenizationSuccessCalbackUrl;
    if (error is not null) Console.WriteLine($"[gateway] declined: {error}");
    return new JsonAnswer(new WindcaveTransactionResponse { Id = sessionId, Links = [new WindcaveLink { Url = $"{callback}?sessionId={sessionId}", Rel = "done" }] });
});

app.Run();

// ------------------------------------------------------------------ helpers

Page<T> Paged<T>(IEnumerable<T> items, HttpRequest request)
{
    var list = items.ToList();
    var pageNo = Math.Max(1, QueryInt(request, "pagingArgs.pageNo") ?? 1);
    var pageSize = Math.Max(1, QueryInt(request, "pagingArgs.pageSize") ?? Math.Max(1, list.Count));
    return new Page<T>(pageNo, pageSize, list.Skip((pageNo - 1) * pageSize).Take(pageSize).ToList());
}

static int? QueryInt(HttpRequest request, string name) => int.TryParse(request.Query[name], out var value) ? value : null;

static long QueryLong(HttpRequest request, string name) => long.TryParse(request.Query[name], out var value) ? value : 0;

static bool QueryBool(HttpRequest request, string name) => string.Equals(request.Query[name], "true", StringComparison.OrdinalIgnoreCase);

static IEnumerable<long> QueryLongs(HttpRequest request, string name)
    => request.Query[name].SelectMany(value => (value ?? "").Split(',')).Select(value => long.TryParse(value, out var number) ? number : (long?)null).OfType<long>();

static bool StatusMatches(HttpRequest request, LoyaltyAppContentStatusType status)
    => string.IsNullOrEmpty(request.Query["status"]) || string.Equals(request.Query["status"], status.ToString(), StringComparison.OrdinalIgnoreCase) || request.Query["status"] == ((int)status).ToString();

OnlineOrderingLocationModel LocationModel(LocationSeed location, DateTime? dateToCheck, int days)
{
    var info = location.Info;
    var now = Store.LocalNow(info);
    var timeInfo = Store.Hours(location, dateToCheck ?? now, days).Select(day => new LocationOrderingTimeInfoModel
    {
        DayOfWeek = day.Date.DayOfWeek,
        Date = day.Date,
        OpeningTime = day.Open,
        ClosingTime = day.Close,
        PickupTimes = [new LocationOrderingPickupTimeInfoModel { From = day.Open, To = day.Close, MinimumPickupTime = info.MinimumPickupTime }]
    }).ToList();
    info.OrderingTimeInfo = timeInfo;
    info.IsOpenNow = info.OnlineOrderingStatus == OnlineOrderingStatus.Available
        && Store.Hours(location, now, 1).Any(day => now.TimeOfDay >= day.Open && now.TimeOfDay < day.Close);
    info.OrderTypes = store.Data.OrderTypes.Where(type => location.OrderTypeIds.Contains(type.Id)).Select(type => new TerminalLocationOrderTypeModel
    {
        Id = type.Id,
        TypeDescription = type.Description,
        Category = type.Category,
        IsEnabledForFutureOrdering = type.IsEnabledForFutureOrdering,
        FutureOrderingMinDaysAhead = type.FutureOrderingMinDaysAhead,
        FutureOrderingMaxDaysAhead = type.FutureOrderingMaxDaysAhead,
        OrderingTimeInfo = timeInfo,
        DefaultOnlineOrderPreparationTimeInMinutes = (short)info.OnlineOrderDefaultPreparationTimeInMinutes,
        AvailablePickupTimes = info.AvailablePickupTimes
    }).ToList();
    info.FutureOrderingMaxDaysAhead = info.OrderTypes.Max(type => type.FutureOrderingMaxDaysAhead);
    info.FutureOrderingMinDaysAhead = info.OrderTypes.Min(type => type.FutureOrderingMinDaysAhead);
    info.VenueTags ??= [];
    info.LocationTags ??= [];
    info.VirtualLocations ??= [];
    return info;
}

OnlineMenuProductResponseModel MenuProduct(ProductSeed product, int index, bool includePrices) => new()
{
    Id = (int)product.ProductId,
    Plu = product.Plu,
    ProductId = product.ProductId,
    Price = includePrices ? product.Price : 0,
    DisplayName = product.Name,
    PosDisplay = product.Name,
    PosDescription = product.Description,
    MinQty = 1,
    MaxQty = 99,
    DisplayIndex = index + 1,
    Kilojoules = product.Kilojoules,
    StockAmount = product.StockQuantity,
    State = product.StockQuantity > 0 ? ProductExclusionState.Available : ProductExclusionState.SoldOut,
    ProductCategoryId = product.CategoryId,
    ProductFamilyIds = [],
    ProductSizeOptions = product.Sizes,
    HasSizeOptions = product.Sizes.Count > 1,
    SizeName = product.Sizes.FirstOrDefault(size => size.Plu == product.Plu)?.SizeName,
    CanCustomize = product.DefaultIngredients.Count > 0 || product.OptionalGroups.Count > 0,
    DisplayMinimumPrice = product.Sizes.Count > 1,
    MinimumPrice = includePrices ? product.Sizes.Select(size => size.Price).DefaultIfEmpty(product.Price).Min() : 0,
    Tags = [],
    DietaryTags = store.Data.DietaryTags.Where(tag => tag.ProductIds.Contains(product.ProductId))
        .Select(tag => new ApiService.DTO.Dietary.DietaryTag { Id = tag.Id, Name = tag.Name, CustomerFriendlyIconText = tag.CustomerFriendlyIconText }).ToList()
};

OnlineMenuProductResponseModel MenuFlowItem(ApiService.DTO.MenuFlow.MenuFlowDetailsModel flow, int index, bool includePrices) => new()
{
    Id = 100_000 + flow.MenuFlowId,
    MenuFlowId = flow.MenuFlowId,
    Price = includePrices ? flow.OverridePrice ?? flow.MinimumPrice ?? 0 : 0,
    DisplayName = flow.CustomerFriendlyName ?? flow.MenuFlowName ?? "",
    PosDisplay = flow.MenuFlowName,
    PosDescription = flow.CustomerFriendlyDescription,
    MinQty = 1,
    MaxQty = 99,
    DisplayIndex = index + 1,
    State = flow.State,
    ProductFamilyIds = [],
    ProductSizeOptions = [],
    CanCustomize = true,
    DisplayMinimumPrice = flow.DisplayMinimumPrice,
    MinimumPrice = includePrices ? flow.MinimumPrice ?? flow.OverridePrice ?? 0 : 0,
    Tags = [],
    DietaryTags = []
};

GetMemberRewardsResponseModel Rewards(IEnumerable<IssuedReward> rewards)
{
    var response = new GetMemberRewardsResponseModel();
    foreach (var reward in rewards)
    {
        MemberBaseRewardModel model = reward.Template.Kind switch
        {
            "Product" => new MemberProductRewardModel
            {
                ProductId = reward.Template.ProductId ?? 0,
                Plu = store.ProductById(reward.Template.ProductId ?? 0)?.Plu ?? 0,
                // The app redeems a product reward through its (first) associated flow.
                AssociatedMenuFlows = store.Data.MenuFlows.Where(flow => Store.RewardFlow(reward.Template, flow))
                    .Select(flow => new AssociatedMenuFlow { MenuFlowId = flow.MenuFlowId }).ToList()
            },
            "MenuFlow" => new MemberMenuFlowRewardModel { MenuFlowId = reward.Template.MenuFlowId ?? 0 },
            "ItemDiscount" => new MemberItemDiscountRewardModel { DiscountType = reward.Template.DiscountType, DiscountValue = reward.Template.DiscountValue },
            _ => new MemberSaleDiscountRewardModel { DiscountType = reward.Template.DiscountType, DiscountValue = reward.Template.DiscountValue }
        };
        model.RewardId = reward.Id;
        model.IssuedDate = reward.Issued;
        model.ExpiryDate = reward.Expiry;
        model.CustomerFriendlyName = reward.Template.Name;
        model.CustomerFriendlyDescription = reward.Template.Description;
        model.RedemptionCode = reward.Template.Code;
        model.RedemptionStatus = reward.Redeemed ? RewardRedemptionStatus.Redeemed : RewardRedemptionStatus.NotRedeemed;
        model.Images = [];
        switch (model)
        {
            case MemberProductRewardModel product: response.ProductRewards.Add(product); break;
            case MemberMenuFlowRewardModel flow: response.MenuFlowRewards.Add(flow); break;
            case MemberItemDiscountRewardModel item: response.ItemDiscountRewards.Add(item); break;
            case MemberSaleDiscountRewardModel sale: response.SaleDiscountRewards.Add(sale); break;
        }
    }
    return response;
}

MemberDeliveryAddressResponseModel Address(UpdateMemberDeliveryAddressRequestModel request, MemberDeliveryAddressResponseModel address)
{
    if (string.IsNullOrWhiteSpace(request.Street) || string.IsNullOrWhiteSpace(request.City)) throw new ApiError(400, "Street and city are required");
    address.Name = request.Name ?? request.Street;
    address.Street = request.Street;
    address.BuildingNumber = request.BuildingNumber;
    address.Unit = request.Unit;
    address.State = request.State;
    address.City = request.City;
    address.Country = request.Country ?? "";
    address.Postcode = request.Postcode ?? "";
    address.Latitude = request.Latitude;
    address.Longitude = request.Longitude;
    address.ExtraDropOffInstructions = request.ExtraDropOffInstructions;
    address.IsDefault = request.IsDefault;
    return address;
}

void SetDefaultAddress(MemberRecord member, MemberDeliveryAddressResponseModel chosen)
{
    foreach (var address in member.Addresses) address.IsDefault = false;
    chosen.IsDefault = true;
}

OrderRecord Order(long id, HttpRequest request)
{
    var record = store.Orders.GetValueOrDefault(id) ?? throw new ApiError(404, $"No order {id}");
    var member = store.Caller(request, false);
    // A member's order is that member's only; a guest order is reached by its number.
    if (record.Model.MemberId is { } owner && member?.Id != owner) throw new ApiError(404, $"No order {id}");
    return record;
}

bool Mail(OrderRecord record, string what)
{
    var to = record.Model.MemberId is { } memberId && store.Members.TryGetValue(memberId, out var member) ? member.Email : record.Model.PartialMember?.Email;
    if (string.IsNullOrEmpty(to)) return false;
    Console.WriteLine($"[mail] to {to}: {what} for order {record.Model.Id}, total {record.Model.TotalSaleValueFinal:0.00}");
    return true;
}

GiftCardSeed GiftCard(JObject body)
{
    var number = body.Get<string>("CardNumber")?.Replace(" ", "");
    var card = store.Data.GiftCards.FirstOrDefault(card => card.CardNumber == number);
    if (card is null || card.Pin != body.Get<string>("Pin")) throw new ApiError(400, "Gift card number or PIN is incorrect");
    return card;
}

double DeliveryDistance(OnlineOrderBusinessModel order)
{
    var details = order.DeliveryDetails ?? throw new ApiError(400, "Delivery details are required");
    var location = store.Location(order.PickupLocation).Info;
    if (details.Latitude is not { } latitude || details.Longitude is not { } longitude || location.Latitude is null || location.Longitude is null) throw new ApiError(400, "The delivery address has no position");
    var km = Kilometres(location.Latitude.Value, location.Longitude.Value, latitude, longitude);
    var radius = location.DeliveryRadiusUnitType == DeliveryRadiusUnitType.Miles ? location.DeliveryRadius * 1.609 : location.DeliveryRadius;
    if (km > radius) throw new ApiError(400, $"The address is {km:0.0} km away, outside the delivery area of {radius:0.0} km");
    return km;
}

static double Kilometres(double lat1, double lon1, double lat2, double lon2)
{
    const double radians = Math.PI / 180;
    var a = Math.Pow(Math.Sin((lat2 - lat1) * radians / 2), 2) + Math.Cos(lat1 * radians) * Math.Cos(lat2 * radians) * Math.Pow(Math.Sin((lon2 - lon1) * radians / 2), 2);
    return 6371 * 2 * Math.Asin(Math.Sqrt(a));
}

Uri? ImageUrl(string kind, string id)
{
    var byKind = store.Data.Images.FirstOrDefault(entry => entry.Key.Equals(kind, StringComparison.OrdinalIgnoreCase)).Value;
    return byKind is not null && byKind.TryGetValue(id, out var url) ? new Uri(url) : null;
}

static X509Certificate2 SelfSignedCertificate()
{
    using var key = RSA.Create(2048);
    var certificateRequest = new CertificateRequest("CN=ApiServer stand-in", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddDnsName("localhost");
    names.AddIpAddress(System.Net.IPAddress.Loopback);
    names.AddIpAddress(System.Net.IPAddress.Parse("10.0.2.2"));
    certificateRequest.CertificateExtensions.Add(names.Build());
    using var certificate = certificateRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
    var loaded = X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    Console.WriteLine($"https certificate (self-signed) SHA-256: {loaded.GetCertHashString(HashAlgorithmName.SHA256)}");
    return loaded;
}
