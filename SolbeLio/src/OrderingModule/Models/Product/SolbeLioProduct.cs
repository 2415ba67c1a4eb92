/*
 * A sealed product type that adds an image, typed views of its sizes, and reset helpers to
 * NorratecProduct. It is built from one of three sources: an upsell product, an online menu item
 * with several sizings, or a menu flow product. Copy reads the source fields held by the base
 * class to choose which constructor to use. The overridden factory methods make the base build
 * sections, extras and sizing options as SolbeLio types, which the typed size views rely on. Both
 * reset methods change the selection state first and then recalculate the total price.
 */
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.MenuFlow;
using MITAREL.Agnostics.Extensions;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Mvvm.Models;
using ApiService.DTO.Product;
using ApiService.DTO.MenuFlow;

namespace SolbeLio.OrderingModule.Models.Product
{
    public sealed class SolbeLioProduct : NorratecProduct
    {
        /// <summary>
        /// Only the upsell constructor sets this. Copy uses it, with the null-forgiving operator,
        /// when neither a menu item nor a menu flow product is present.
        /// </summary>
        private readonly SolbeLioUpsellProduct? _originalUpsellProduct;

        public NorratecImageSource Image { get; }
        /// <summary>
        /// The cast works because CreateSizingOption builds every option as a SolbeLioSizingOption.
        /// A selected option of any other subtype would make this cast throw.
        /// </summary>
        public new SolbeLioSizingOption? SelectedSolbeLioSizingOption => (SolbeLioSizingOption?)SelectedSizingOption;
        /// <summary>
        /// OfType skips options of any other type instead of throwing, so this can hold fewer items
        /// than SizingOptions.
        /// </summary>
        public new IEnumerable<SolbeLioSizingOption> SolbeLioSizingOptions => SizingOptions.OfType<SolbeLioSizingOption>();
        /// <summary>
        /// If Extras is null, the lifted comparison null &gt; 0 is false, so only the sections
        /// decide the result.
        /// </summary>
        public bool IsAnyIngredientSelected => Sections.Any(sections => sections.SelectedIngredients.Count > 0) || Extras?.SelectedIngredientsCount > 0;

        /// <summary>
        /// The upsell product's menu flow id and price go to the base instead of values from a menu
        /// item.
        /// </summary>
        public SolbeLioProduct(ProductRecipeModel productSizing, SolbeLioUpsellProduct originalUpsellProduct)
            : base(productSizing, originalUpsellProduct.NorratecUpsellProduct.UpsellMenuFlowId, originalUpsellProduct.NorratecUpsellProduct.Price)
        {
            _originalUpsellProduct = originalUpsellProduct;
            Image = originalUpsellProduct.Image;
        }

        public SolbeLioProduct(IEnumerable<ProductRecipeModel> productSizings, SolbeLioOnlineMenuItemModel cleanMenuItem)
            : base(productSizings, cleanMenuItem)
        {
            Image = cleanMenuItem.Image;
        }

        public SolbeLioProduct(ProductRecipeModel product, SolbeLioMenuFlowProduct cleanMenuFlowProduct)
            : base(product, cleanMenuFlowProduct)
        {
            Image = cleanMenuFlowProduct.Image;
        }

        /// <summary>
        /// These private constructors are used only by Copy. They pass this product to the base and
        /// also carry over the image and the favourite.
        /// </summary>
        private SolbeLioProduct(SolbeLioProduct product, IEnumerable<ProductRecipeModel> cleanProductSizings, SolbeLioOnlineMenuItemModel cleanMenuItem) : base(product, cleanProductSizings, cleanMenuItem)
        {
            Image = product.Image;
            FavoriteProduct = product.FavoriteProduct;
        }

        private SolbeLioProduct(SolbeLioProduct product, ProductRecipeModel cleanProduct, SolbeLioMenuFlowProduct cleanMenuFlowProduct) : base(product, cleanProduct, cleanMenuFlowProduct)
        {
            Image = product.Image;
            FavoriteProduct = product.FavoriteProduct;
        }

        public void ResetSection(SolbeLioProductSection productSection)
        {
            // A section that belongs to another product is ignored, so its reset cannot change
            // this product's total.
            if (!Sections.Contains(productSection))
            {
                return;
            }

            productSection.Reset();
            RecalculateTotalPrice();
        }

        public void ResetExtras()
        {
            // The total is recalculated even when Extras is null.
            Extras?.Clear();
            RecalculateTotalPrice();
        }

        public override NorratecProduct Copy(bool clean = false)
        {
            // Only the upsell constructor leaves both sources null. Such a product is rebuilt from
            // the default sizing whatever clean says, so its current choices are not passed on.
            if (_originalMenuItem is null && _originalMenuFlowProduct is null)
            {
                return new SolbeLioProduct(_defaultProductSizing, _originalUpsellProduct!);
            }

            // For a menu flow product, both values of clean pass this product to the private
            // constructor. For a menu item, false does the same, while true builds a fresh product
            // from the original sizings, so the favourite is not copied.
            return clean switch
            {
                false when _originalMenuItem is null => new SolbeLioProduct(this, _defaultProductSizing, _originalMenuFlowProduct as SolbeLioMenuFlowProduct),
                false => new SolbeLioProduct(this, _originalProductSizings, _originalMenuItem as SolbeLioOnlineMenuItemModel),
                true when _originalMenuItem is null => new SolbeLioProduct(this, _defaultProductSizing, _originalMenuFlowProduct as SolbeLioMenuFlowProduct),
                _ => new SolbeLioProduct(_originalProductSizings, _originalMenuItem as SolbeLioOnlineMenuItemModel)
            };
        }

        protected override NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel)
        {
            return new SolbeLioProductSection(productRecipeOptionalIngredientGroupModel);
        }

        protected override NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientModel)
        {
            return new SolbeLioProductSection(productRecipeDefaultIngredientModel);
        }

        protected override NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel)
        {
            return new SolbeLioProductExtraSection(productRecipeOptionalIngredientGroupModel);
        }

        /// <summary>
        /// The size takes this product's price override and price change, as its price is worked
        /// out the same way.
        /// </summary>
        protected override NorratecProductSizingOption CreateSizingOption(ProductRecipeModel productSizing, ProductSizeOption sizeOption)
        {
            // Only whether a price override exists is passed on, not its amount.
            return new SolbeLioSizingOption(productSizing, sizeOption, PriceOverride.HasValue, PriceChangeMode, PriceChangeValue);
        }
    }
}
