/*
 * Checks the pick-up windows that FutureOrderingBusinessLogic offers for future orders. A record
 * order type and a fixed configuration feed it opening hours for days counted from today, along
 * with a pickup time schema of offsets and tick. The tests compare the windows returned per day,
 * or expect null when the order type is not set up for future ordering. Every call builds its own
 * business logic, so the results do not depend on test order.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services.FutureOrdering;
using BusinessLogic.Shared.FutureOrdering;
using MITAREL.Logging;
using SolbeLio.CoreModule.Models;

namespace Tests.BusinessLogic.Services;

public class PickUpTimeSlotTests
{
    /// <summary>
    /// The settings the tests vary are record parameters. The rest are fixed, with no order-ahead
    /// buffer and the machine's local time zone.
    /// </summary>
    private sealed record OrderType(bool IsEnabledForFutureOrdering, int? FutureOrderingMinDaysAhead, int? FutureOrderingMaxDaysAhead,
        IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo, AvailablePickupTimeSchemaModel AvailablePickupTimeSchema) : IFutureOrderingOrderType
    {
        public int Id => 1;
        public TimeSpan OrderAheadBuffer => TimeSpan.Zero;
        public string LocationTimeZoneId => TimeZoneInfo.Local.Id;
        public OrderTypeCategory Category => OrderTypeCategory.Pickup;
        public DeliveryProviderType? DeliveryProviderType { get; set; }
    }

    private sealed class Configuration : IFutureOrderingConfiguration
    {
        public TimeSpan StartBuffer => TimeSpan.FromMinutes(10);
        public TimeSpan EndBuffer => TimeSpan.FromMinutes(30);
        public TimeSpan OrderingTimeDuration => TimeSpan.FromHours(4);
        public uint Interval => 15;
        public uint DelayFirstTickAfterAsapInMinutes => 0;
        public TimeSpan OrderTimeout => TimeSpan.FromMinutes(15);
        public TimeSpan OrderAheadBuffer => TimeSpan.Zero;
    }

    /// <summary>
    /// Builds a day's hours daysAhead days from today; the tests use equal opening and closing
    /// times for a day that is closed.
    /// </summary>
    private static LocationOrderingTimeInfoModel Day(int daysAhead, string opening, string closing) => new()
    {
        Date = DateTime.Today.AddDays(daysAhead),
        DayOfWeek = DateTime.Today.AddDays(daysAhead).DayOfWeek,
        OpeningTime = TimeSpan.Parse(opening),
        ClosingTime = TimeSpan.Parse(closing)
    };

    /// <summary>
    /// This schema is shared and never changed: a start offset of 10, a first-tick delay of 5, an
    /// end offset of 30 and ticks of 15 minutes.
    /// </summary>
    private static readonly AvailablePickupTimeSchemaModel Schema = new()
    {
        NextTickInMinutes = 15, OrderingTimeStartOffsetInMinutes = 10, OrderingTimeEndOffsetInMinutes = 30, DelayFirstTickAfterAsapInMinutes = 5
    };

    private static IEnumerable<FutureOrderingPickUpTimesModel>? Slots(IFutureOrderingOrderType orderType)
        => new FutureOrderingBusinessLogic(new MitarelLogger(), new Configuration()).GetFutureOrderingTimes(orderType);

    [Fact]
    public void Each_open_day_between_the_min_and_max_days_ahead_gets_a_window_from_opening_to_closing_less_the_offsets()
    {
        var days = new[]
        {
            Day(0, "07:00", "23:00"),
            Day(1, "08:00", "17:00"),
            Day(2, "09:00", "09:00"), // closed all day
            Day(3, "06:50", "16:50"),
            Day(4, "08:00", "17:00")
        };

        // A minimum of 1 and a maximum of 3 days ahead drop today and day 4. The day with equal
        // opening and closing times gets no window, so only days 1 and 3 remain.
        var slots = Slots(new OrderType(true, 1, 3, days, Schema))!.ToList();

        // 08:00 + 10 + 5 is on the quarter hour and 17:00 - 30 ends the day; 06:50 + 15 is 07:05,
        // rounded up to 07:15, and 16:50 - 30 is 16:20, brought back to the brand's interval: 16:15.
        Assert.Equal(new[]
        {
            new FutureOrderingPickUpTimesModel(DateTime.Today.AddDays(1), new TimeSpan(8, 15, 0), new TimeSpan(16, 30, 0), 15),
            new FutureOrderingPickUpTimesModel(DateTime.Today.AddDays(3), new TimeSpan(7, 15, 0), new TimeSpan(16, 15, 0), 15)
        }, slots);
    }

    [Fact]
    public void A_location_with_no_end_offset_takes_pick_ups_up_to_closing()
    {
        var schema = new AvailablePickupTimeSchemaModel
        {
            NextTickInMinutes = 15, OrderingTimeStartOffsetInMinutes = 10, OrderingTimeEndOffsetInMinutes = 0, DelayFirstTickAfterAsapInMinutes = 5
        };

        // With the end offset at zero the window ends at the 17:00 closing, while the start stays
        // at 08:00 + 10 + 5 = 08:15.
        var slots = Slots(new OrderType(true, 1, 3, new[] { Day(1, "08:00", "17:00") }, schema))!.ToList();

        Assert.Equal(new[] { new FutureOrderingPickUpTimesModel(DateTime.Today.AddDays(1), new TimeSpan(8, 15, 0), new TimeSpan(17, 0, 0), 15) }, slots);
    }

    [Fact]
    public void A_future_ordering_order_type_at_a_location_keeps_its_days_ahead()
    {
        // The order type is wrapped in a location model with the same schema and day. Getting the
        // first test's day 1 window shows that the days ahead survive the wrapping.
        var location = new SolbeLioLocationModel(new OnlineOrderingLocationModel
        {
            TimeZoneId = TimeZoneInfo.Local.Id, AvailablePickupTimes = Schema,
            OrderTypes = [new TerminalLocationOrderTypeModel { Category = OrderTypeCategory.FutureOrdering, IsEnabledForFutureOrdering = true,
                FutureOrderingMinDaysAhead = 1, FutureOrderingMaxDaysAhead = 3, OrderingTimeInfo = new[] { Day(1, "08:00", "17:00") } }]
        }, new Configuration());

        Assert.Equal(new[] { new FutureOrderingPickUpTimesModel(DateTime.Today.AddDays(1), new TimeSpan(8, 15, 0), new TimeSpan(16, 30, 0), 15) },
            Slots(location.OrderTypes.Single()));
    }

    /// <summary>
    /// Each case removes one requirement: future ordering disabled, no minimum days ahead, or a
    /// tick of zero. Any one of them gives null rather than an empty list.
    /// </summary>
    [Theory]
    [InlineData(false, 1, 3, 15)]
    [InlineData(true, null, 3, 15)]
    [InlineData(true, 1, 3, 0)]
    public void An_order_type_not_set_up_for_future_orders_has_no_pick_up_times(bool enabled, int? minDays, int? maxDays, int tick)
    {
        var schema = new AvailablePickupTimeSchemaModel { NextTickInMinutes = tick, OrderingTimeEndOffsetInMinutes = 30 };

        Assert.Null(Slots(new OrderType(enabled, minDays, maxDays, new[] { Day(1, "08:00", "17:00") }, schema)));
    }
}
