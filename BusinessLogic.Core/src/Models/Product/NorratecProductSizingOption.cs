/*
 * Base model for one size of a product, holding identity, display text, energy data, selection
 * state and the ingredient sections used for pricing. The recipe constructor reads a
 * ProductRecipeModel: default ingredients and named optional groups become Sections, and the first
 * unnamed optional group becomes Extras. Derived classes supply the concrete section types through
 * the abstract factory methods. The copy constructor duplicates every value and deep-copies
 * sections and extras, so Copy implementations give instances whose selection and section state
 * change separately. Prices are computed on every read from the base price, the price-change
 * settings and the section totals.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using BusinessLogic.Core.Extensions;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product
{
    public abstract class NorratecProductSizingOption : NotifyPropertyChanged
    {
        #region Fields

        private readonly bool _hasPriceOverride;
        private readonly PriceChangeMode _priceChangeMode;
        private readonly decimal _priceChangeValue;
        private readonly decimal _originalPrice;
        private bool _isSelected;

        #endregion

        #region Properties

        /// <summary>
        /// Underlying database product identifier.
        /// </summary>
        public long ProductId { get; }

        /// <summary>
        /// Underlying product Plu (used by item callback).
        /// </summary>
        public long Plu { get; }

        /// <summary>
        /// Name of the product.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the energy information for this product size option.
        /// </summary>
        public EnergyModel EnergyModel { get; }

        /// <summary>
        /// A price override makes the base price zero, so TotalPrice then rests on the recalculated
        /// zero plus section and extra totals. With no override, a 5.00 product whose sections
        /// total 1.50 and extras 0.25 has ExtraPrice 1.75, and TotalPrice is the recalculated 5.00
        /// plus 1.75.
        /// </summary>
        public decimal Price => this._hasPriceOverride == false ? _originalPrice : decimal.Zero;

        /// <summary>
        /// Sum of additional prices for sections and extras.
        /// </summary>
        public decimal ExtraPrice => Sections.Sum(section => section.TotalPrice) + (Extras?.TotalPrice ?? decimal.Zero);

        /// <summary>
        /// Sum of main product price and all additional prices for sections and extras.
        /// </summary>
        public decimal TotalPrice => Price.RecalculateUsingPriceChangeValue(_priceChangeMode, _priceChangeValue) + ExtraPrice;

        /// <summary>
        /// Size of the product.
        /// </summary>
        public string Size { get; }

        /// <summary>
        /// Ingredient groups of product - default ingredients, optional ingredients, exclusions, and so on.
        /// </summary>
        public IReadOnlyList<NorratecProductSection> Sections { get; }

        /// <summary>
        /// Optional additional sections for ingredient display only, similar to products in <see cref="Sections"/>
        /// which represent additional quantity in combination ingredients.
        /// </summary>
        public NorratecProductExtraSection Extras { get; }

        /// <summary>
        /// Flag indicating product availability in day timeframe.
        /// </summary>
        public ProductExclusionState AvailabilityState { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => this.SetProperty(ref _isSelected, value);
        }

        #endregion

        #region Methods

        protected NorratecProductSizingOption(
            ProductRecipeModel product,
            ProductSizeOption sizeOption,
            bool hasPriceOverride,
            PriceChangeMode priceChangeMode,
            decimal priceChangeValue)
        {
            this._hasPriceOverride = hasPriceOverride;
            this._priceChangeMode = priceChangeMode;
            this._priceChangeValue = priceChangeValue;
            ProductId = product.ProductId;
            Plu = product.Plu;
            Name = sizeOption.SizeName;
            _originalPrice = product.Price;
            // When no energy model is supplied, one is built from the size's kilojoule figure,
            // stored as a minimum energy value.
            EnergyModel = sizeOption.EnergyModel ?? new EnergyModel
            {
                MinEnergy = sizeOption.Kilojoules,
                Unit = EnergyConversionTypeEnum.Kilojoules
            };
            Size = sizeOption.ServingSizeText;
            AvailabilityState = product.ExclusionState;
            // CreateSections and CreateExtras call abstract factories from this base constructor,
            // which runs before the derived constructor body. Overrides can therefore rely only on
            // their arguments and on base state set above.
            Sections = CreateSections(product).ToList();
            Extras = CreateExtras(product);
        }

        protected NorratecProductSizingOption(NorratecProductSizingOption productSizingOption)
        {
            this._hasPriceOverride = productSizingOption._hasPriceOverride;
            this._priceChangeMode = productSizingOption._priceChangeMode;
            this._priceChangeValue = productSizingOption._priceChangeValue;
            ProductId = productSizingOption.ProductId;
            Plu = productSizingOption.Plu;
            Name = productSizingOption.Name;
            // This copies the public Price, which is already zero when an override is set; because
            // the override flag is copied too, the copy's Price stays the same either way.
            _originalPrice = productSizingOption.Price;
            EnergyModel = productSizingOption.EnergyModel;
            Size = productSizingOption.Size;
            AvailabilityState = productSizingOption.AvailabilityState;
            IsSelected = productSizingOption.IsSelected;
            // Extras and every section are copied instead of shared, so changes in the copy do not
            // reach the source option.
            Extras = productSizingOption.Extras?.Copy();
            Sections = productSizingOption.Sections.Select(section => section.Copy()).ToReadOnlyList();
        }

        /// <summary>
        /// Default ingredient sections come first, followed by optional groups that have a display
        /// name; Sections keeps this order.
        /// </summary>
        private IEnumerable<NorratecProductSection> CreateSections(ProductRecipeModel product)
        {
            var sections = product.DefaultIngredients?
                .Select(CreateProductSection)
                .ToList() ?? new List<NorratecProductSection>();

            sections.AddRange(product.OptionalIngredientsGroups?
                .Where(ingredientGroupModel => string.IsNullOrEmpty(ingredientGroupModel.DisplayName) == false)
                .Select(CreateProductSection) ??
                new List<NorratecProductSection>().AsReadOnly());

            return sections;
        }

        /// <summary>
        /// The first optional group with a null or empty display name becomes the extras section.
        /// Any further unnamed groups are ignored, and if there is no unnamed group, Extras stays
        /// null.
        /// </summary>
        private NorratecProductExtraSection CreateExtras(ProductRecipeModel product)
        {
            var extrasSection = product.OptionalIngredientsGroups?
                .FirstOrDefault(x => string.IsNullOrEmpty(x.DisplayName));

            return extrasSection == null ? null : CreateExtra(extrasSection);
        }

        public abstract NorratecProductSizingOption Copy();
        protected abstract NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientGroupModel);
        protected abstract NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);
        protected abstract NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        #endregion
    }
}
