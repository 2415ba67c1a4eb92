/*
 * Checks the price arithmetic of carts and products on TestProduct instances built from recipe
 * models. Extras are priced per unit and capped by their group's MaxCount; cart totals are item
 * price times quantity; item discounts are placed on products; a sale discount lasts only while
 * the cart has items. Each test traces its expected totals as decimal sums, worked out in the
 * comments above the asserts.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Cart;
using BusinessLogic.Core.Models.Rewards;

namespace Tests.BusinessLogic.Core;

public class CartTotalsTests
{
    /// <summary>
    /// ProductId and Plu come from the name's length, e.g. "Muffin" gives 6 and 106, "Flat White"
    /// gives 10 and 110. Extras get PLUs 900, 901 and so on in the order given, and a null price
    /// stays a null ExtraPrice. With no extras, OptionalIngredientsGroups is null.
    /// </summary>
    private static TestProduct Product(string name, decimal price, params (string Name, decimal? Price)[] extras) => new(new ProductRecipeModel
    {
        ProductId = name.Length,
        Plu = 100 + name.Length,
        ProductName = name,
        Price = price,
        ProductSizeOptions = [],
        OptionalIngredientsGroups = extras.Length == 0 ? null : new[]
        {
            // An optional group without a display name holds the product's extras.
            new ProductRecipeOptionalIngredientGroupModel
            {
                MaxCount = 3,
                Options = extras.Select((extra, index) => new ProductRecipeOptionalIngredientGroupOptionModel
                {
                    IngredientPlu = 900 + index, IngredientName = extra.Name, ExtraPrice = extra.Price, DisplayIndex = index
                }).ToList()
            }
        }
    });

    /// <summary>
    /// RewardId joins type and value, e.g. "Percentage20", so each reward made in these tests gets
    /// a distinct id.
    /// </summary>
    private static NorratecItemDiscountReward ItemDiscount(RewardDiscountType type, decimal value)
        => new(new MemberItemDiscountRewardModel { RewardId = $"{type}{value}", DiscountType = type, DiscountValue = value });

    [Fact]
    public void Extras_add_to_the_item_price_up_to_the_group_limit_and_the_cart_sums_price_times_quantity()
    {
        var flatWhite = Product("Flat White", 4.50m, ("Extra shot", 0.80m), ("Oat milk", 0.60m));
        var shot = flatWhite.Extras.Ingredients[0];
        flatWhite.IncreaseExtraIngredientQuantity(shot, 2);
        flatWhite.IncreaseExtraIngredientQuantity(flatWhite.Extras.Ingredients[1]);
        // Two more shots would make four extras where three are allowed: nothing is added.
        flatWhite.IncreaseExtraIngredientQuantity(shot, 2);
        // 4.50 + 2 × 0.80 + 0.60 = 6.70. The rejected two shots would make 4 extras against a
        // MaxCount of 3.
        Assert.Equal(6.70m, flatWhite.TotalPrice);
        Assert.False(flatWhite.Extras.CanAddMoreIngredients);

        using var cart = new NorratecCart();
        flatWhite.Quantity = 2;
        cart.Add(flatWhite);
        var muffin = Product("Muffin", 3.00m);
        cart.Add(muffin);
        // 2 × 6.70 + 1 × 3.00 = 16.40, and TotalCount sums the quantities: 2 + 1 = 3.
        Assert.Equal(16.40m, cart.TotalPrice);
        Assert.Equal(3, cart.TotalCount);

        muffin.Quantity = 3;
        // The cart follows a quantity changed after adding: 13.40 + 3 × 3.00 = 22.40.
        Assert.Equal(22.40m, cart.TotalPrice);

        flatWhite.DecreaseExtraIngredientQuantity(shot);
        cart.Remove(muffin);
        // One shot fewer gives 4.50 + 0.80 + 0.60 = 5.90, and 2 × 5.90 = 11.80 once the muffin is
        // removed.
        Assert.Equal(11.80m, cart.TotalPrice);
    }

    [Fact]
    public void Item_discounts_go_to_the_last_undiscounted_product_and_never_price_it_below_zero()
    {
        using var cart = new NorratecCart();
        var flatWhite = Product("Flat White", 4.50m, ("Extra shot", 0.80m));
        flatWhite.IncreaseExtraIngredientQuantity(flatWhite.Extras.Ingredients[0]);
        var muffin = Product("Muffin", 3.00m);
        cart.Add(flatWhite);
        cart.Add(muffin);

        cart.AddItemDiscountReward(ItemDiscount(RewardDiscountType.Percentage, 20));
        // The 20% goes to the muffin, the last product added: 3.00 × 0.8 = 2.40. The cart total is
        // 5.30 + 2.40 = 7.70.
        Assert.Equal(2.40m, muffin.TotalPrice);
        Assert.Equal(7.70m, cart.TotalPrice);

        cart.AddItemDiscountReward(ItemDiscount(RewardDiscountType.Amount, 10));
        // The muffin already has a discount, so the 10 goes to the flat white, and 5.30 − 10 stops
        // at 0.
        Assert.Equal(0m, flatWhite.TotalPrice);
        Assert.Equal(2.40m, cart.TotalPrice);

        // Every product already carries an item discount, so a further one is refused.
        Assert.Throws<InvalidOperationException>(() => cart.AddItemDiscountReward(ItemDiscount(RewardDiscountType.Amount, 1)));

        muffin.ItemDiscountReward = null;
        Assert.Equal(3.00m, muffin.TotalPrice);
    }

    [Fact]
    public void A_sale_discount_stays_while_the_cart_has_items_and_goes_with_the_last_one()
    {
        using var cart = new NorratecCart();
        var flatWhite = Product("Flat White", 4.50m);
        var muffin = Product("Muffin", 3.00m);
        var changes = new List<string>();
        // Records each change event's type name and the cart's TotalCount at that moment.
        using var subscription = cart.CartChangedObservable.Subscribe(args => changes.Add($"{args.GetType().Name}:{args.TotalCount}"));
        cart.Add(flatWhite);
        cart.Add(muffin);

        cart.AddOrReplaceSaleDiscountReward(new NorratecSaleDiscountReward(new MemberSaleDiscountRewardModel
        {
            RewardId = "sale", DiscountType = RewardDiscountType.Percentage, DiscountValue = 10
        }));
        cart.Remove(flatWhite);
        Assert.NotNull(cart.SaleDiscountReward);

        cart.Remove(muffin);
        Assert.Null(cart.SaleDiscountReward);
        Assert.Equal(0m, cart.TotalPrice);
        // Removing the last item raises only CartItemRemovedArgs; the sale discount goes without
        // an event of its own.
        Assert.Equal(new[] { "CartItemAddedArgs:1", "CartItemAddedArgs:2", "SaleDiscountAddedArgs:2", "CartItemRemovedArgs:1", "CartItemRemovedArgs:0" }, changes);
    }

    [Fact]
    public void An_extra_without_a_price_is_free()
    {
        var flatWhite = Product("Flat White", 4.50m, ("Cinnamon", null), ("Extra shot", 0.80m));
        flatWhite.IncreaseExtraIngredientQuantity(flatWhite.Extras.Ingredients[0]);
        flatWhite.IncreaseExtraIngredientQuantity(flatWhite.Extras.Ingredients[1]);

        Assert.Equal(2, flatWhite.Extras.SelectedIngredientsCount);
        // The free extra still counts toward the selection: 4.50 + 0 + 0.80 = 5.30 from 2 selected
        // extras.
        Assert.Equal(5.30m, flatWhite.TotalPrice);
    }
}
