/*
 * Drives selection through TestMenuFlow and its pages, built from MenuFlowDetailsModel data, and
 * checks the chosen products, quantities, completion and totals after each step. A flow's total is
 * its OverridePrice plus the chosen products' prices, while a page used on its own totals only its
 * own products. Each test builds a fresh flow, so nothing carries over between tests.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Models.MenuFlow;

namespace Tests.BusinessLogic.Core;

public class MenuFlowSelectionTests
{
    // A breakfast deal at 10.00: one drink (required) and up to two foods, a muffin at most once.
    private static TestMenuFlow BreakfastDeal() => new(new MenuFlowDetailsModel
    {
        MenuFlowId = 1,
        MenuFlowName = "Breakfast deal",
        OverridePrice = 10.00m,
        Pages = new[]
        {
            new MenuFlowPage
            {
                // With a minimum and maximum of one, the drink page is a single choice that
                // completion needs; the food page's minimum of zero does not hold completion back.
                PageIdentifier = 11, PageNo = 1, PageName = "Drink", PageMinQuantity = 1, PageMaxQuantity = 1,
                Products = new[] { Item(11, 101, "Flat White", 0m), Item(11, 102, "Long Black", 0.50m) }
            },
            new MenuFlowPage
            {
                PageIdentifier = 12, PageNo = 2, PageName = "Food", PageMinQuantity = 0, PageMaxQuantity = 2,
                Products = new[] { Item(12, 201, "Muffin", 0m, maximum: 1), Item(12, 202, "Bacon Roll", 1.50m), Item(12, 203, "Cookie", 0m) }
            }
        }
    });

    /// <summary>
    /// The product id also serves as the page product identifier and as the PLU offset, so product
    /// 101 gets PLU 1101. A null maximum leaves only the page's limit, and linksToPage names the
    /// PageNo that comes next after this choice.
    /// </summary>
    private static MenuFlowProduct Item(int page, long productId, string name, decimal price, int? maximum = null, int? linksToPage = null) => new()
    {
        PageProductIdentifier = (int)productId, ProductId = productId, Plu = 1000 + productId, ProductName = name,
        OriginalPrice = price, MaximumQuantity = maximum, LinksToPage = linksToPage, ProductFamilyIds = [], TerminalsAssignedToSchedule = []
    };

    /// <summary>
    /// Single makes a name that is missing from the page, or listed twice on it, throw and fail the
    /// test.
    /// </summary>
    private static NorratecMenuFlowProduct Find(NorratecMenuFlowPageModel page, string name) => page.AvailableProducts.Single(product => product.Name == name);

    [Fact]
    public void A_single_choice_page_swaps_the_choice_and_the_flow_completes_once_every_required_page_is_chosen()
    {
        var deal = BreakfastDeal();
        var drinks = deal.Pages[0];
        Assert.False(deal.IsCompleted);
        Assert.Equal(1, drinks.RequiredToComplete);

        // On this max-one page the second pick replaces the first rather than being refused, and
        // 10.00 plus 0.50 gives 10.50.
        Assert.True(deal.SelectProduct(drinks, Find(drinks, "Flat White")));
        Assert.True(deal.SelectProduct(drinks, Find(drinks, "Long Black")));

        Assert.Equal(new[] { "Long Black" }, drinks.SelectedProducts.Select(product => product.Name));
        Assert.Equal(0, Find(drinks, "Flat White").Quantity);
        Assert.True(deal.IsCompleted);
        Assert.Equal(10.50m, deal.TotalPrice);

        // Tapping the chosen drink again takes it back out.
        Assert.False(deal.SelectProduct(drinks, Find(drinks, "Long Black")));
        Assert.Empty(drinks.SelectedProducts);
        Assert.False(deal.IsCompleted);
    }

    [Fact]
    public void A_page_takes_no_more_than_its_maximum_and_a_product_no_more_than_its_own()
    {
        var deal = BreakfastDeal();
        var foods = deal.Pages[1];

        // Muffin's own maximum of one refuses a second muffin even though the page still has room.
        Assert.True(deal.SelectProduct(foods, Find(foods, "Muffin")));
        Assert.False(deal.IncreaseProductQuantity(foods, Find(foods, "Muffin")));
        Assert.True(deal.SelectProduct(foods, Find(foods, "Bacon Roll")));

        // The two items fill the page's maximum of two, so nothing more is accepted; the total is
        // 10.00 + 0 + 1.50 = 11.50.
        Assert.False(foods.CanAddMore);
        Assert.False(deal.SelectProduct(foods, Find(foods, "Cookie")));
        Assert.False(deal.IncreaseProductQuantity(foods, Find(foods, "Bacon Roll")));

        Assert.Equal(2, foods.ProductsQuantity);
        Assert.Equal(new[] { "Muffin", "Bacon Roll" }, foods.SelectedProducts.Select(product => product.Name));
        Assert.Equal(11.50m, deal.TotalPrice);

        // Removing the muffin frees a place for a second Bacon Roll: 10.00 + 2 × 1.50 = 13.00.
        deal.DecreaseProductQuantity(foods, Find(foods, "Muffin"));
        Assert.True(deal.IncreaseProductQuantity(foods, Find(foods, "Bacon Roll")));
        Assert.Equal(13.00m, deal.TotalPrice);
    }

    [Fact]
    public void A_radio_page_takes_a_new_pick_in_place_of_the_old_one()
    {
        // This page stands alone with no flow, so its TotalPrice is just the picked Long Black at
        // 0.50.
        var drinks = new TestMenuFlowPage(new MenuFlowPage
        {
            PageIdentifier = 11, PageNo = 1, PageName = "Drink", PageMinQuantity = 1, PageMaxQuantity = 1, DisplayStyle = DisplayGroupDisplayStyle.RadioButtonsList,
            Products = new[] { Item(11, 101, "Flat White", 0m), Item(11, 102, "Long Black", 0.50m) }
        });

        Assert.True(drinks.SelectProduct(Find(drinks, "Flat White")));
        Assert.True(drinks.SelectProduct(Find(drinks, "Long Black")));

        Assert.Equal(new[] { "Long Black" }, drinks.SelectedProducts.Select(product => product.Name));
        Assert.Equal(0.50m, drinks.TotalPrice);
    }

    [Fact]
    public void Picking_a_chosen_product_again_on_the_page_adds_to_its_entry()
    {
        // Picking an already chosen product again raises that entry's quantity instead of adding a
        // second entry: 2 × 1.50 = 3.00.
        var foods = BreakfastDeal().Pages[1];

        Assert.True(foods.SelectProduct(Find(foods, "Bacon Roll")));
        Assert.True(foods.SelectProduct(Find(foods, "Bacon Roll")));

        Assert.Equal(2, Assert.Single(foods.SelectedProducts).Quantity);
        Assert.Equal(3.00m, foods.TotalPrice);
    }

    [Fact]
    public void Changing_the_branching_choice_drops_the_skipped_page_and_its_price()
    {
        // A lunch deal at 12.00: a burger goes on to a side, a salad goes straight to the drink.
        var deal = new TestMenuFlow(new MenuFlowDetailsModel
        {
            MenuFlowId = 2,
            MenuFlowName = "Lunch deal",
            OverridePrice = 12.00m,
            Pages = new[]
            {
                new MenuFlowPage
                {
                    PageIdentifier = 21, PageNo = 1, PageName = "Main", PageMinQuantity = 1, PageMaxQuantity = 1,
                    Products = new[] { Item(21, 301, "Burger", 0m, linksToPage: 2), Item(21, 302, "Salad", 0m, linksToPage: 3) }
                },
                new MenuFlowPage
                {
                    PageIdentifier = 22, PageNo = 2, PageName = "Side", PageMinQuantity = 0, PageMaxQuantity = 1,
                    Products = new[] { Item(22, 401, "Fries", 2.00m) }
                },
                new MenuFlowPage
                {
                    PageIdentifier = 23, PageNo = 3, PageName = "Drink", PageMinQuantity = 0, PageMaxQuantity = 1,
                    Products = new[] { Item(23, 501, "Cola", 0m) }
                }
            }
        });
        var mains = deal.Pages[0];
        var sides = deal.Pages[1];

        // Burger leads to page 2, so all three pages stay visible, and Fries lifts the total to
        // 14.00.
        Assert.True(deal.SelectProduct(mains, Find(mains, "Burger")));
        Assert.True(deal.SelectProduct(sides, Find(sides, "Fries")));
        Assert.Equal(3, deal.VisiblePages.Count);
        Assert.Equal(14.00m, deal.TotalPrice);

        // Salad leads to page 3, so the Side page is hidden and its Fries cleared, which takes the
        // total back to the 12.00 override.
        Assert.True(deal.SelectProduct(mains, Find(mains, "Salad")));
        Assert.Equal(new[] { "Main", "Drink" }, deal.VisiblePages.Select(page => page.PageTitle));
        Assert.Empty(sides.SelectedProducts);
        Assert.Equal(12.00m, deal.TotalPrice);
    }
}
