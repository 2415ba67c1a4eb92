/*
 * Supplies the default order of home page sections for guests and members, and a region search
 * radius, as a base record that derived records can override. The parameterless constructor builds
 * the defaults, and the record copy constructor carries them over when a record is copied.
 */
using System.Collections.Generic;
using System.Linq;

using SolbeLio.HomeModule.Enums;

namespace SolbeLio.CoreModule.Configuration;

public abstract record SolbeLioInstanceSettingsBase
{
    /// <summary>
    /// Expression-bodied, so each read builds a new list. Both lists start with Welcome and
    /// PaymentFailed.
    /// </summary>
    protected static IReadOnlyList<HomePageGuestSection> InitialGuestSectionsSettings =>
        new List<HomePageGuestSection>
        {
            HomePageGuestSection.Welcome,
            HomePageGuestSection.PaymentFailed,
            HomePageGuestSection.ValidationPending
        };

    protected static IReadOnlyList<HomePageMemberSection> InitialMemberSectionsSettings =>
        new List<HomePageMemberSection>
        {
            HomePageMemberSection.Welcome,
            HomePageMemberSection.PaymentFailed
        };

    public virtual IReadOnlyList<HomePageGuestSection> HomePageGuestSectionsOrder => guestSectionsOrder;
    public virtual IReadOnlyList<HomePageMemberSection> HomePageMemberSectionsOrder => memberSectionsOrder;
    public virtual int RegionSearchRadius => regionSearchRadius;

    /// <summary>
    /// Copies the private fields, not the virtual properties, so overrides in a derived record do
    /// not affect what is copied. The list references are shared, not duplicated.
    /// </summary>
    protected SolbeLioInstanceSettingsBase(SolbeLioInstanceSettingsBase original)
    {
        guestSectionsOrder = original.guestSectionsOrder;
        memberSectionsOrder = original.memberSectionsOrder;
        regionSearchRadius = original.regionSearchRadius;
    }
    protected SolbeLioInstanceSettingsBase()
    {
        // Guest default has seven entries: the three initial ones, then CallOut, Brands,
        // SeatOrdering, Promotions.
        guestSectionsOrder = InitialGuestSectionsSettings.Concat([ HomePageGuestSection.CallOut, HomePageGuestSection.Brands, HomePageGuestSection.SeatOrdering, HomePageGuestSection.Promotions ]).ToList();
        // Member default has eleven entries: the two initial ones plus the nine below.
        memberSectionsOrder = InitialMemberSectionsSettings.Concat(
            [
                HomePageMemberSection.LoyaltyPrograms,
                HomePageMemberSection.Wallet,
                HomePageMemberSection.LastOrder,
                HomePageMemberSection.CurrentlyPlacedOrder,
                HomePageMemberSection.Brands,
                HomePageMemberSection.SeatOrdering,
                HomePageMemberSection.Offers,
                HomePageMemberSection.ForYou,
                HomePageMemberSection.Promotions
            ]).ToList();
        regionSearchRadius = 10;
    }

    /// <summary>
    /// Readonly, so these values are set only in the constructors.
    /// </summary>
    private readonly IReadOnlyList<HomePageGuestSection> guestSectionsOrder;
    private readonly IReadOnlyList<HomePageMemberSection> memberSectionsOrder;
    private readonly int regionSearchRadius;
}
