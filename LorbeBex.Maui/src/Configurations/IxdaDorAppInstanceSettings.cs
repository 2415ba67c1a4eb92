using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Configuration;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.HomeModule.Enums;

namespace LorbeBex.Maui.Configurations;

/// <inheritdoc cref="ISolbeLioInstanceSettings" />
public sealed record IxdaDorAppInstanceSettings : SolbeLioInstanceSettingsBase, ISolbeLioInstanceSettings
{
    /// <inheritdoc />
    public int? MinimumMemberAge { get; }

    /// <inheritdoc />
    public bool IsBirthdayRequired { get; }

    /// <inheritdoc />
    public double DefaultMapLatitude { get; } = -33.835354;

    /// <inheritdoc />
    public double DefaultMapLongitude { get; } = 151.064852;

    /// <inheritdoc />
    public bool IsSignWithAppleEnabled { get; } = true;

    /// <inheritdoc />
    public string SaleNameStringFormat { get; } = "LorbeBex Order: {0}";

    /// <inheritdoc />
    public bool AreOffersEnabled { get; }

    /// <inheritdoc />
    public bool ShouldProductsShowAverageDailyIntake { get; } = true;

    /// <inheritdoc />
    public bool ShouldProductsAllowSpecialInstructions { get; } = true;

    /// <inheritdoc />
    public bool ShowPointsAccountBalance { get; } = true;

    /// <inheritdoc />
    public bool ShowPointsAccountBalanceOnMemberCard { get; } = true;

    /// <inheritdoc />
    public bool IsAccountChargeEnabled { get; }

    /// <inheritdoc />
    public bool IsWalletEnabled { get; }

    /// <inheritdoc />
    public bool IsPayPalEnabled { get; }

    /// <inheritdoc />
    public bool IsBankTransferEnabled { get; }

    /// <inheritdoc />
    public bool DoesWeekStartAtMonday { get; } = true;

    /// <inheritdoc />
    public TimeSpan DelayToShowOrderFeedback { get; } = TimeSpan.FromSeconds(10);

    /// <inheritdoc />
    public bool IsLocationDescriptionVisible { get; } = true;

    /// <inheritdoc />
    public TipToSkipConfig? TipToSkipConfig { get; }

    /// <inheritdoc />
    public bool IsMetricSystem { get; } = true;

    /// <inheritdoc />
    public bool IsRewardsEnabled { get; } = true;

    /// <inheritdoc />
    public string CurrencyCode { get; } = "AUD";

    /// <inheritdoc />
    public bool IsContactUsEnabled { get; }

    /// <inheritdoc />
    public bool DisplayTaxForPlatformPay { get; }

    /// <inheritdoc />
    public bool IsToSeatOrderingEnabled { get; }

    /// <inheritdoc />
    public bool HideOrderTracker { get; }

    /// <inheritdoc />
    public bool IsUsingStepProgressBar { get; }

    /// <inheritdoc />
    public TipConfig? TipConfig { get; } = new([], false);

    /// <inheritdoc />
    public bool HideVirtualBrandsOnDashboard { get; }

    /// <inheritdoc />
    public MemberBarcodeFormat MemberBarcodeFormat { get; }

    /// <inheritdoc />
    public AccountTopUpConfig? AccountTopUpConfig { get; }

    /// <inheritdoc />
    public string? StoreCountryIso2Code { get; } = "AU";

    /// <inheritdoc />
    public AddressProviderType SupportedAddressProvider { get; }

    /// <inheritdoc />
    public bool HomePageOrderNowButtonVisible { get; }

    /// <inheritdoc />
    public bool HideSoldOutItems { get; }

    /// <inheritdoc />
    public override IReadOnlyList<HomePageGuestSection> HomePageGuestSectionsOrder => base.HomePageGuestSectionsOrder;

    /// <inheritdoc />
    public override IReadOnlyList<HomePageMemberSection> HomePageMemberSectionsOrder => base.HomePageMemberSectionsOrder;
}
