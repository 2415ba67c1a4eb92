/*
 * Checks the home, ordering, rewards and stores converters and template selectors by calling them
 * directly with the invariant culture. Most expected texts are read from TextResources, so these
 * tests follow changes to the texts. A few literals ("3 items | Checkout", "Expires in 3 days",
 * "01:30pm") pin the default wording and format. The selector tests set every template property
 * and assert which instance comes back.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.Maui.HomeModule.Converters;
using SolbeLio.Maui.OrderingModule.Converters;
using SolbeLio.Maui.OrderingModule.Selectors;
using SolbeLio.Maui.RewardsModule.Converters;
using SolbeLio.Maui.StoresModule.Converters;
using SolbeLio.Maui.StoresModule.Selectors;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.StoresModule.Enums;

namespace Tests.SolbeLio.Maui;

/// <summary>
/// The rules of the home, ordering, rewards and stores converters and selectors the pages use.
/// </summary>
public class ModuleConverterTests
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    static ModuleConverterTests() => TextResources.Current ??= new MauiTestTexts();

    [Theory]
    [InlineData(0, "RewardsPageNoRewardsText")]
    [InlineData(1, "RewardsPageOneRewardText")]
    public void A_rewards_count_of_none_or_one_has_its_own_text(int count, string textName)
    {
        // The row names a static text property, which reflection reads, since an attribute cannot
        // hold the property's value.
        var expected = typeof(TextResources).GetProperty(textName)!.GetValue(null);

        Assert.Equal(expected, new RewardsCountToCountTextConverter().Convert(count, typeof(string), null, Culture));
        // Counts other than 0 and 1 fill the plural text with the count: 5 is formatted into
        // RewardsPageMultipleRewardsText.
        Assert.Equal(string.Format(TextResources.RewardsPageMultipleRewardsText, 5), new RewardsCountToCountTextConverter().Convert(5, typeof(string), null, Culture));
    }

    [Fact]
    public void The_checkout_button_counts_the_cart_items()
    {
        var converter = new CartTotalCountToCheckoutButtonTextConverter();

        Assert.Equal(TextResources.CartPopupCheckoutButtonNoItemsText, converter.Convert(0, typeof(string), null, Culture));
        Assert.Equal(TextResources.CartPopupCheckoutButtonOneItemText, converter.Convert(1, typeof(string), null, Culture));
        // The literal pins the default plural wording for three items.
        Assert.Equal("3 items | Checkout", converter.Convert(3, typeof(string), null, Culture));
    }

    [Fact]
    public void A_reward_expiring_within_a_week_counts_the_days_else_shows_its_date()
    {
        var converter = new ExpiryDateToTextConverter();
        // Thirty days ahead at midnight is past the one-week window, so the date form applies:
        // "Exp " then day, short month and year, upper-cased.
        var later = DateTime.Now.AddDays(30).Date;

        // The extra hour keeps the time passing between the two Now calls from dropping the count
        // below three days.
        Assert.Equal("Expires in 3 days", converter.Convert(DateTime.Now.AddDays(3).AddHours(1), typeof(string), null, Culture));
        Assert.Equal($"Exp {later.ToString("dd MMM yyyy").ToUpper()}", converter.Convert(later, typeof(string), null, Culture));
        // A null date gives empty text.
        Assert.Equal(string.Empty, converter.Convert(null, typeof(string), null, Culture));
    }

    [Fact]
    public void The_drop_off_choice_is_named_and_meeting_at_the_door_is_the_default_text()
    {
        // Two converters map the same DeliverableAction values to different text sets: one for the
        // drop-off section, one for the placed-order summary tile.
        Assert.Equal(TextResources.DropOffSectionComponentLeaveAtDoor, new SelectedDropOffOptionToTextConverter().Convert(DeliverableAction.LeaveAtDoor, typeof(string), null, Culture));
        Assert.Equal(TextResources.DropOffSectionComponentMeetAtMyDoor, new SelectedDropOffOptionToTextConverter().Convert(DeliverableAction.MeetAtDoor, typeof(string), null, Culture));
        Assert.Equal(TextResources.CurrentlyPlacedOrderSummaryOrderConfigTileLeaveAtDoorText, new DeliverableActionToTextConverter().Convert(DeliverableAction.LeaveAtDoor, typeof(string), null, Culture));
        Assert.Equal(TextResources.CurrentlyPlacedOrderSummaryOrderConfigTileMeetAtDoorText, new DeliverableActionToTextConverter().Convert(DeliverableAction.MeetAtDoor, typeof(string), null, Culture));
    }

    [Fact]
    public void Each_order_status_has_its_text()
    {
        var converter = new OrderStatusToStringConverter();

        Assert.Equal(TextResources.OrderStatusReceivedText, converter.Convert(OrderStatus.Received, typeof(string), null, Culture));
        Assert.Equal(TextResources.OrderStatusReadyText, converter.Convert(OrderStatus.Ready, typeof(string), null, Culture));
        // A value outside the enum throws ArgumentException rather than returning text.
        Assert.Throws<ArgumentException>(() => converter.Convert((OrderStatus)99, typeof(string), null, Culture));
    }

    [Fact]
    public void Only_the_last_home_section_hides_its_divider()
    {
        var converter = new MemberViewLastSectionToHideDividerConverter();
        HomePageMemberSection[] sections = [HomePageMemberSection.Welcome, HomePageMemberSection.Wallet, HomePageMemberSection.Promotions];

        // The sections list is the value and the section to check is the parameter. Wallet, which
        // is not last, gives true; Promotions, the last entry, gives false.
        Assert.Equal(true, converter.Convert(sections, typeof(bool), HomePageMemberSection.Wallet, Culture));
        Assert.Equal(false, converter.Convert(sections, typeof(bool), HomePageMemberSection.Promotions, Culture));
    }

    [Fact]
    public void Opening_hours_are_written_as_a_lower_case_clock_time()
    {
        // 13:30 becomes a two-digit 12-hour time with a lower-case marker.
        Assert.Equal("01:30pm", new TimeSpanToOpeningHoursStringConverter().Convert(new TimeSpan(13, 30, 0), typeof(string), null, Culture));
    }

    [Theory]
    [InlineData(DisplayGroupDisplayStyle.NarrowTiles, nameof(MenuFlowPageTemplateSelector.NarrowTilesWithPicSingleRowTemplate))]
    [InlineData(DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows, nameof(MenuFlowPageTemplateSelector.NarrowTilesWithPicMultipleRowsTemplate))]
    [InlineData(DisplayGroupDisplayStyle.RadioButtonsList, nameof(MenuFlowPageTemplateSelector.SelectableButtonsListTemplate))]
    public void A_menu_flow_page_is_laid_out_by_its_display_style(DisplayGroupDisplayStyle style, string templateName)
    {
        var selector = new MenuFlowPageTemplateSelector
        {
            NarrowTilesWithPicSingleRowTemplate = new DataTemplate(),
            NarrowTilesWithPicMultipleRowsTemplate = new DataTemplate(),
            TagsSingleRowTemplate = new DataTemplate(),
            TagsMultipleRowsTemplate = new DataTemplate(),
            ListNoPicTemplate = new DataTemplate(),
            SelectableButtonsListTemplate = new DataTemplate(),
        };
        // The selector reads the display style of the wrapped MenuFlowPage.
        var page = new SolbeLioMenuFlowPageModel(new MenuFlowPage { DisplayStyle = style }, false, false);

        Assert.Same(typeof(MenuFlowPageTemplateSelector).GetProperty(templateName)!.GetValue(selector), selector.SelectTemplate(page, null));
    }

    [Fact]
    public void A_product_section_without_a_style_is_listed_without_pictures()
    {
        var selector = new ProductSectionTemplateSelector
        {
            ListNoPicTemplate = new DataTemplate(),
            TagsSingleRowTemplate = new DataTemplate(),
        };

        // Both a missing style and NarrowTiles fall back to the list without pictures; only
        // TagsSingleRow gets its own template here.
        Assert.Same(selector.ListNoPicTemplate, selector.SelectTemplate(new Section(null), null));
        Assert.Same(selector.ListNoPicTemplate, selector.SelectTemplate(new Section(DisplayGroupDisplayStyle.NarrowTiles), null));
        Assert.Same(selector.TagsSingleRowTemplate, selector.SelectTemplate(new Section(DisplayGroupDisplayStyle.TagsSingleRow), null));
    }

    [Fact]
    public void An_empty_store_list_explains_the_weightiest_reason()
    {
        var selector = new LocationsEmptyViewDataTemplateSelector
        {
            LocationServicesDisabledTemplate = new DataTemplate(),
            NoLocationsFoundTemplate = new DataTemplate(),
            NoFavoritesTemplate = new DataTemplate(),
            UserSignedOutTemplate = new DataTemplate(),
            NoReasonTemplate = new DataTemplate(),
        };

        // The reasons are flags, and the selector picks one template by weight. A signed-out user
        // outranks no favourites, and no favourites outranks no stores found. Disabled location
        // services also outrank no stores found. No stores found alone gives its own template, and
        // None gives the no-reason template.
        Assert.Same(selector.UserSignedOutTemplate, selector.SelectTemplate(LocationListEmptyReason.UserSignedOut | LocationListEmptyReason.NoFavorites, null));
        Assert.Same(selector.NoFavoritesTemplate, selector.SelectTemplate(LocationListEmptyReason.NoFavorites | LocationListEmptyReason.NoStoresFound, null));
        Assert.Same(selector.LocationServicesDisabledTemplate, selector.SelectTemplate(LocationListEmptyReason.LocationServicesDisabled | LocationListEmptyReason.NoStoresFound, null));
        Assert.Same(selector.NoLocationsFoundTemplate, selector.SelectTemplate(LocationListEmptyReason.NoStoresFound, null));
        Assert.Same(selector.NoReasonTemplate, selector.SelectTemplate(LocationListEmptyReason.None, null));
    }

    /// <summary>
    /// Only the display style varies between the sections these tests build; TileMode is always
    /// null.
    /// </summary>
    private sealed record Section(DisplayGroupDisplayStyle? DisplayStyle) : ISolbeLioSection
    {
        public ProductIngredientTileMode? TileMode => null;
    }
}
