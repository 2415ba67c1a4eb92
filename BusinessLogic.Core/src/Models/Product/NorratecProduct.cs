/*
 * Models an orderable product with its price, ingredient sections, extras and optional size
 * variants, built from a recipe, a menu item, a menu-flow product or another product. Each
 * constructor fills the identity and price fields and builds or copies sections, extras and sizing
 * options. It ends by calling OnSectionSelectedChanged, which recomputes the total, the
 * ingredients price and IsSubmittable from that state. Selecting a size replaces Plu, Price,
 * Sections, Extras and EnergyModel with the option's values. Ingredient and extra changes go to
 * the owning section or extras object and then trigger the same recalculation. GetTotalPrice
 * chooses a base price, adds ingredient costs, applies any item discount and never returns less
 * than zero.
 */
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Rewards;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product
{
    public abstract class NorratecProduct : NorratecCartItem, INorratecProduct
    {
        protected readonly NorratecMenuFlowProduct _originalMenuFlowProduct;
        protected readonly NorratecOnlineMenuItemModel _originalMenuItem;
        /// <summary>
        /// Recipe whose ProductId matches the product being built; the sections and extras made by
        /// the constructors come from it, and so does AvailabilityState in most of them.
        /// </summary>
        protected readonly ProductRecipeModel _defaultProductSizing;
        /// <summary>
        /// Every recipe variant the product was built from. It is left null by the menu-flow
        /// constructors and the menu-item-only constructor, which take no list.
        /// </summary>
        protected readonly IReadOnlyList<ProductRecipeModel> _originalProductSizings;
        private decimal? _upsellPrice;
        private IReadOnlyList<NorratecProductSection> _sections;
        private long _plu;
        private decimal _price;
        private EnergyModel _energyModel;
        private NorratecProductSizingOption _selectedSizingOption;
        private NorratecProductExtraSection _extras;
        private string _specialInstructions;
        /// <summary>
        /// Sum of section and extra prices, cached by OnSectionSelectedChanged, without the base
        /// price or any discount.
        /// </summary>
        private decimal _ingredientsPrice;
        /// <summary>
        /// True when every required section has at least one selected ingredient; see
        /// EnsureIsSubmittable.
        /// </summary>
        private bool _isSubmittable;
        private NorratecFavoriteProduct _favoriteProduct;
        private NorratecScheduledPriceModel _scheduledPrice;
        private NorratecItemDiscountReward _itemDiscountReward;

        public abstract NorratecProduct Copy(bool clean = false);

        public long Id { get; }
        public long? CategoryId { get; }
        public int? BrandId => _originalMenuItem?.BrandId;
        public bool HasSizingOptions { get; }
        public ProductExclusionState AvailabilityState { get; }
        public PriceChangeMode PriceChangeMode { get; }
        public decimal PriceChangeValue { get; }
        public IReadOnlyList<DietaryTag> DietaryTags { get; }
        /// <summary>
        /// When set, GetTotalPrice uses this value in place of the base or sized price; ingredient
        /// and extra prices are still added on top.
        /// </summary>
        public decimal? PriceOverride { get; }
        public decimal? UpsellPrice
        {
            get => _upsellPrice;
            set => SetProperty(ref _upsellPrice, value);
        }
        public IReadOnlyList<NorratecProductSizingOption> SizingOptions { get; }
        public int? UpsellMenuFlowId { get; }
        public MenuFlowUpsellValidationResult? UpsellValidationResult { get; set; }
        public IReadOnlyList<NorratecProductSection> Sections
        {
            get => _sections;
            protected set => SetProperty(ref _sections, value);
        }
        public long Plu
        {
            get => _plu;
            private set => SetProperty(ref _plu, value);
        }
        public decimal Price
        {
            get => _price;
            private set => SetProperty(ref _price, value);
        }
        public EnergyModel EnergyModel
        {
            get => _energyModel;
            private set => SetProperty(ref _energyModel, value);
        }
        public NorratecProductSizingOption SelectedSizingOption
        {
            get => _selectedSizingOption;
            private set => SetProperty(ref _selectedSizingOption, value);
        }
        public NorratecProductExtraSection Extras
        {
            get => _extras;
            private set => SetProperty(ref _extras, value);
        }
        public string SpecialInstructions
        {
            get => _specialInstructions;
            set => SetProperty(ref _specialInstructions, value);
        }
        public decimal IngredientsPrice
        {
            get => _ingredientsPrice;
            private set => SetProperty(ref _ingredientsPrice, value);
        }
        public bool IsSubmittable
        {
            get => _isSubmittable;
            private set => SetProperty(ref _isSubmittable, value);
        }
        public NorratecFavoriteProduct FavoriteProduct
        {
            get => _favoriteProduct;
            // Besides storing the value, the setter is given a callback that sets IsFavorite to
            // whether the new value is non-null.
            set => SetProperty(ref _favoriteProduct, value, () => IsFavorite = value != null);
        }
        public NorratecScheduledPriceModel ScheduledPrice
        {
            get => _scheduledPrice;
            set => SetProperty(ref _scheduledPrice, value);
        }
        public NorratecItemDiscountReward ItemDiscountReward
        {
            get => _itemDiscountReward;
            // The total is worked out again, since the discount is part of it.
            set => SetProperty(ref _itemDiscountReward, value, RecalculateTotalPrice);
        }

        /// <summary>
        /// Builds a product from a single recipe, for example an upsell. With no sizing options,
        /// SelectedSizingOption stays null, so the total follows the unsized branch of
        /// GetTotalPrice, and the upsell price becomes the override.
        /// </summary>
        protected NorratecProduct(ProductRecipeModel productRecipe, int? upsellMenuFlowId = null, decimal? upsellPrice = null, int? preparationTimeMinutes = null,
            long? categoryId = null) : base(NorratecCartItemType.Product, productRecipe.ProductName, string.Empty, preparationTimeMinutes)
        {
            // The variant list is built from this one recipe only.
            _originalProductSizings = productRecipe.Yield().ToList();
            _defaultProductSizing = productRecipe;
            UpsellPrice = upsellPrice;
            UpsellMenuFlowId = upsellMenuFlowId;
            Id = productRecipe.ProductId;
            CategoryId = categoryId;
            _plu = _defaultProductSizing.Plu;
            _price = _defaultProductSizing.Price;
            PriceOverride = upsellPrice;
            EnergyModel = productRecipe.GetEnergyModelOrDefault();
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            AvailabilityState = _defaultProductSizing.ExclusionState;
            HasSizingOptions = false;
            DietaryTags = Enumerable.Empty<DietaryTag>().ToReadOnlyList();
            SizingOptions = Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();

            // Must run last, because it reads Sections, Extras and the price fields set above.
            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Builds a product from a menu item and all of its recipe variants; the recipe with the
        /// menu item's ProductId is the default sizing.
        /// </summary>
        protected NorratecProduct(IEnumerable<ProductRecipeModel> productRecipes, NorratecOnlineMenuItemModel menuItem)
            : base(NorratecCartItemType.Product, menuItem.ProductName, menuItem.Description, menuItem.PreparationTimeMinutes)
        {
            _originalProductSizings = productRecipes.ToList();
            _originalMenuItem = menuItem;
            // FirstOrDefault yields null when no recipe matches the menu item's ProductId, and
            // that result is passed through Guard before use.
            _defaultProductSizing = _originalProductSizings
                .FirstOrDefault(product => product.ProductId == menuItem.ProductId).Guard(nameof(_originalProductSizings), "Cannot create a product without at least its default sizing");
            Id = menuItem.ProductId;
            CategoryId = menuItem.ProductCategoryId;
            _plu = _defaultProductSizing.Plu;
            _price = _defaultProductSizing.Price;
            EnergyModel = menuItem.EnergyModel;
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            AvailabilityState = _defaultProductSizing.ExclusionState;
            HasSizingOptions = menuItem.HasSizingOptions;
            DietaryTags = menuItem.DietaryTags?.ToReadOnlyList() ?? new List<DietaryTag>().AsReadOnly();
            // Sizing options are made from every recipe variant only when the menu item reports
            // that it has sizes; otherwise the list is empty.
            SizingOptions = HasSizingOptions ? CreateSizingOptions(_defaultProductSizing, _originalProductSizings).ToReadOnlyList() : Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();
            ScheduledPrice = menuItem.ScheduledPrice;
            // Picks the option for the default recipe. If one is found, OnSizingOptionSelected
            // replaces the Plu, Price, Sections, Extras and EnergyModel set above with that
            // option's values. If none is found, SelectSizingOption returns without changes.
            SelectSizingOption(SizingOptions.FirstOrDefault(sizingOption =>  sizingOption.ProductId == _defaultProductSizing.ProductId));

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Builds a product offered inside a menu flow. Its name, price, price-change rule and
        /// energy come from the flow entry, and its ingredients come from the recipe.
        /// </summary>
        protected NorratecProduct(ProductRecipeModel productRecipe, NorratecMenuFlowProduct originalMenuFlowProduct)
            : base(NorratecCartItemType.Product, originalMenuFlowProduct.Name, originalMenuFlowProduct.Description)
        {
            _originalMenuFlowProduct = originalMenuFlowProduct;
            _defaultProductSizing = productRecipe;
            Id = originalMenuFlowProduct.Id;
            CategoryId = originalMenuFlowProduct.CategoryId;
            _plu = _defaultProductSizing.Plu;
            _price = originalMenuFlowProduct.Price;
            PriceChangeMode = originalMenuFlowProduct.PriceChangeMode;
            PriceChangeValue = originalMenuFlowProduct.PriceChangeValue;
            // A flow-level override sets the base to 0, so only ingredients and extras are
            // charged. For example, sections worth 1.50 with no extras give a total of 1.50.
            PriceOverride = originalMenuFlowProduct.HasPriceOverride ? 0 : (decimal?)null;
            EnergyModel = _originalMenuFlowProduct.EnergyModel;
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            AvailabilityState = _defaultProductSizing.ExclusionState;
            HasSizingOptions = false;
            DietaryTags = originalMenuFlowProduct.DietaryTags?.ToReadOnlyList() ?? new List<DietaryTag>().AsReadOnly();
            SizingOptions = Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Copies an existing product against a menu item and its recipe variants. Sections, extras
        /// and sizing options are copied, and the copy keeps the source's selections.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, IEnumerable<ProductRecipeModel> originalProductSizings, NorratecOnlineMenuItemModel originalMenuItem)
            : base(NorratecCartItemType.Product, product.Name, product.Description, originalMenuItem.PreparationTimeMinutes)
        {
            // A null variant list becomes empty. The First call below then throws
            // InvalidOperationException, as it does whenever no variant matches the menu item's
            // ProductId.
            _originalProductSizings = originalProductSizings?.ToReadOnlyList() ?? Enumerable.Empty<ProductRecipeModel>().ToReadOnlyList();
            _originalMenuItem = originalMenuItem;
            _defaultProductSizing = _originalProductSizings.First(sizing => sizing.ProductId == originalMenuItem.ProductId);
            Id = product.Id;
            CategoryId = originalMenuItem.ProductCategoryId;
            _plu = product.Plu;
            _price = product.Price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            EnergyModel = product.EnergyModel;
            Sections = product.Sections.Select(section => section.Copy()).ToReadOnlyList();
            Extras = product.Extras?.Copy();
            DietaryTags = product.DietaryTags;
            SpecialInstructions = product.SpecialInstructions;
            // Availability is taken from the matched default recipe, not from the source product.
            AvailabilityState = _defaultProductSizing.ExclusionState;
            HasSizingOptions = product.HasSizingOptions;
            Quantity = product.Quantity;
            SizingOptions = HasSizingOptions ? product.SizingOptions.CopyAsReadonly() : Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();
            ScheduledPrice = product.ScheduledPrice;
            // The copied options are new objects, so the previous selection is found again by Plu.
            // If the source had no selection, the lifted comparison with null is false, nothing
            // matches and SelectSizingOption does nothing.
            SelectSizingOption(SizingOptions.FirstOrDefault(sizingOption => sizingOption.Plu == product.SelectedSizingOption?.Plu));

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Copies an existing product for use in a menu flow, keeping the flow entry and recipe
        /// given here instead of those of the source product.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, ProductRecipeModel originalProduct, NorratecMenuFlowProduct originalMenuFlowProduct)
            : base(NorratecCartItemType.Product, product.Name, product.Description, product.PreparationTimeMinutes)
        {
            _defaultProductSizing = originalProduct;
            _originalMenuFlowProduct = originalMenuFlowProduct;
            Id = product.Id;
            CategoryId = _originalMenuFlowProduct.CategoryId;
            _plu = product.Plu;
            _price = product.Price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            EnergyModel = product.EnergyModel;
            Sections = product.Sections.CopyAsReadonly();
            Extras = product.Extras?.Copy();
            DietaryTags = product.DietaryTags;
            SpecialInstructions = product.SpecialInstructions;
            HasSizingOptions = product.HasSizingOptions;
            // Unlike the menu-item copy, the sizing options are copied whether or not
            // HasSizingOptions is set.
            SizingOptions = product.SizingOptions.CopyAsReadonly();
            Quantity = product.Quantity;
            ScheduledPrice = product.ScheduledPrice;
            SelectSizingOption(SizingOptions.FirstOrDefault(sizingOption => sizingOption.Plu == product.SelectedSizingOption?.Plu));

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Builds a product from a menu item alone. With no recipe there are no sections or extras,
        /// a missing menu price becomes 0, and the upsell price becomes the override.
        /// </summary>
        protected NorratecProduct(NorratecOnlineMenuItemModel menuItem, int? upsellMenuFlowId = null, decimal? upsellPrice = null)
            : base(NorratecCartItemType.Product, menuItem.ProductName, menuItem.Description, menuItem.PreparationTimeMinutes)
        {
            _originalMenuItem = menuItem;
            Id = menuItem.ProductId;
            CategoryId = menuItem.ProductCategoryId;
            _plu = menuItem.Plu;
            _price = menuItem.Price.GetValueOrDefault();
            EnergyModel = menuItem.EnergyModel;
            Sections = Enumerable.Empty<NorratecProductSection>().ToReadOnlyList();
            Extras = null;
            AvailabilityState = menuItem.AvailabilityState;
            DietaryTags = menuItem.DietaryTags?.ToReadOnlyList() ?? new List<DietaryTag>().AsReadOnly();
            HasSizingOptions = false;
            SizingOptions = new List<NorratecProductSizingOption>().AsReadOnly();
            UpsellPrice = upsellPrice;
            PriceOverride = upsellPrice;
            UpsellMenuFlowId = upsellMenuFlowId;
            ScheduledPrice = menuItem.ScheduledPrice;

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Copy constructor, optionally with a different availability. The source objects and the
        /// variant list are shared by reference, while sections, extras and sizing options are
        /// copied.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, ProductExclusionState? overridenExclusionState = null)
            : base(product.Type, product.Name, product.Description, product.PreparationTimeMinutes)
        {
            _originalMenuItem = product._originalMenuItem;
            _originalMenuFlowProduct = product._originalMenuFlowProduct;
            _originalProductSizings = product._originalProductSizings;
            Id = product.Id;
            CategoryId = product.CategoryId;
            _plu = product.Plu;
            _price = product._price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            EnergyModel = product.EnergyModel;
            // A null section or option list on the source becomes an empty list, so the later Sum
            // and All calls do not meet null.
            Sections = product.Sections?.CopyAsReadonly() ?? new List<NorratecProductSection>();
            Extras = product.Extras?.Copy();
            AvailabilityState = overridenExclusionState ?? product.AvailabilityState;
            DietaryTags = product.DietaryTags;
            HasSizingOptions = product.HasSizingOptions;
            SizingOptions = product.SizingOptions?.CopyAsReadonly() ?? new List<NorratecProductSizingOption>();
            SpecialInstructions = product.SpecialInstructions;
            Quantity = product.Quantity;
            ScheduledPrice = product.ScheduledPrice;
            SelectSizingOption(SizingOptions.FirstOrDefault(sizingOption => sizingOption.Plu == product.SelectedSizingOption?.Plu));

            OnSectionSelectedChanged();
        }

        /// <summary>
        /// Makes the chosen size the live state. The new Sections list holds the option's own
        /// section objects, and Extras is the option's extras, so later ingredient changes go
        /// straight into that option.
        /// </summary>
        protected virtual void OnSizingOptionSelected(NorratecProductSizingOption selectedSizingOption)
        {
            Plu = selectedSizingOption.Plu;
            Extras = selectedSizingOption.Extras;
            Sections = new List<NorratecProductSection>(selectedSizingOption.Sections).ToReadOnlyList();
            EnergyModel = selectedSizingOption.EnergyModel;
            Price = selectedSizingOption.Price;
            // Submittability is checked again because the new size may bring different required
            // sections.
            IsSubmittable = EnsureIsSubmittable();

            RecalculateTotalPrice();
        }

        protected abstract NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        protected abstract NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientModel);

        protected abstract NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        /// <summary>
        /// Clears ingredient choices and extras on a size that is not the current one. The selected
        /// size is left alone, so the choices the customer is editing are kept.
        /// </summary>
        protected virtual void ResetSize(NorratecProductSizingOption sizing)
        {
            if (sizing.IsSelected)
            {
                return;
            }

            foreach (var section in sizing.Sections)
            {
                section.Reset();
            }

            sizing.Extras?.Clear();
        }

        protected abstract NorratecProductSizingOption CreateSizingOption(ProductRecipeModel productSizing, ProductSizeOption sizeOption);

        /// <summary>
        /// With a selected size, the base is the override plus the option's ExtraPrice, or else the
        /// option's own TotalPrice; scheduled prices and the price-change rule are not applied in
        /// that branch. Without a size, the base is the scheduled price, then the override, then
        /// Price adjusted by PriceChangeMode and PriceChangeValue, and section and extra totals are
        /// added. For example, a Price of 5.00 with no scheduled price or override, sections at
        /// 1.20 and extras at 0.80 gives the adjusted 5.00 plus 2.00.
        /// </summary>
        protected override decimal GetTotalPrice()
        {
            var totalPrice = SelectedSizingOption != null
                ? PriceOverride.HasValue
                    ? SelectedSizingOption.ExtraPrice + PriceOverride.Value
                    : SelectedSizingOption.TotalPrice
                : (ScheduledPrice?.ScheduledPrice ?? PriceOverride ?? RecalculateUsingPriceChangeValue(Price)) +
                  Sections.Sum(section => section.TotalPrice) + (Extras?.TotalPrice ?? 0);

            // The discount applies only to a positive total, so a free item is not pushed further
            // below zero.
            if (ItemDiscountReward != null && totalPrice > 0)
            {
                totalPrice = ApplyItemDiscountReward(totalPrice);
            }

            // Clamps at zero. For example, a 4.00 total with a 5 amount discount gives -1, which
            // is returned as 0.
            return totalPrice > 0 ? totalPrice : 0;
        }

        /// <summary>
        /// Ignores sections that are not in the current Sections list, such as sections of a size
        /// that is not selected. After any change the prices and submittability are recomputed.
        /// </summary>
        public void IncreaseIngredientQuantity(NorratecProductSection section, NorratecProductIngredient ingredient, int quantity = 1)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.IncreaseIngredientQuantity(ingredient, quantity);
            OnSectionSelectedCountChanged();
        }

        public void DecreaseIngredientQuantity(NorratecProductSection section, NorratecProductIngredient ingredient)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.DecreaseIngredientQuantity(ingredient);
            OnSectionSelectedCountChanged();
        }

        public void IncreaseExtraIngredientQuantity(NorratecProductExtraIngredient extraIngredient, int quantity = 1)
        {
            // Runs the recalculation even when there are no extras or the increase is refused.
            Extras?.TryIncreaseQuantity(extraIngredient, quantity);
            OnSectionSelectedCountChanged();
        }

        public void DecreaseExtraIngredientQuantity(NorratecProductExtraIngredient extraIngredient)
        {
            Extras?.TryDecreaseQuantity(extraIngredient);
            OnSectionSelectedCountChanged();
        }

        public void ToggleIngredient(NorratecProductSection section, NorratecProductIngredient ingredient)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.ToggleIngredient(ingredient);
            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Does nothing when there are no sizing options or the argument is null. Options are
        /// flagged as selected by Plu, so any option sharing the chosen Plu is flagged too. The
        /// stored selection is the object passed in, even if it is not in the list.
        /// </summary>
        public void SelectSizingOption(NorratecProductSizingOption selectedSizingOption)
        {
            if (SizingOptions.IsNullOrEmpty() || selectedSizingOption == null)
            {
                return;
            }

            foreach (var sizingOption in SizingOptions)
            {
                sizingOption.IsSelected = sizingOption.Plu == selectedSizingOption.Plu;
            }

            SelectedSizingOption = selectedSizingOption;

            OnSizingOptionSelected(selectedSizingOption);
        }

        /// <summary>
        /// Hook for subclasses that need more work after an ingredient or extra count changes; the
        /// base version only recalculates.
        /// </summary>
        protected virtual void OnSectionSelectedCountChanged()
        {
            OnSectionSelectedChanged();
        }

        /// <summary>
        /// A percentage value is read as parts of 100. For example, 25 on 8.00 gives 8.00 - 2.00 =
        /// 6.00, while an amount of 3 on 8.00 gives 5.00. An unknown discount type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private decimal ApplyItemDiscountReward(decimal price) => ItemDiscountReward.DiscountType switch
        {
            RewardDiscountType.None => price,
            RewardDiscountType.Amount => price - ItemDiscountReward.DiscountValue,
            RewardDiscountType.Percentage => price - (price * (ItemDiscountReward.DiscountValue / 100)),
            _ => throw new ArgumentOutOfRangeException(nameof(ItemDiscountReward.DiscountType), ItemDiscountReward.DiscountType, null)
        };

        private void OnSectionSelectedChanged()
        {
            RecalculateTotalPrice();
            // Uses the same section and extra sum as the unsized branch of GetTotalPrice, but
            // without the base price or discount.
            IngredientsPrice = Sections.Sum(section => section.TotalPrice) + (Extras?.TotalPrice ?? 0);
            IsSubmittable = EnsureIsSubmittable();
        }

        /// <summary>
        /// Each default ingredient becomes a section, followed by each optional group that has a
        /// display name. Optional groups without a name are treated as extras instead. The overload
        /// of CreateProductSection is chosen by the element type.
        /// </summary>
        private IEnumerable<NorratecProductSection> CreateSections(ProductRecipeModel product)
        {
            var sections =
                product.DefaultIngredients?.Select(CreateProductSection).ToList() ??
                new List<NorratecProductSection>();

            sections.AddRange(product.OptionalIngredientsGroups?
                                  .Where(ingredientGroupModel => !string.IsNullOrEmpty(ingredientGroupModel.DisplayName))
                                  .Select(CreateProductSection) ??
                              new List<NorratecProductSection>().AsReadOnly());
            return sections;
        }

        private NorratecProductExtraSection CreateExtras(ProductRecipeModel product)
        {
            // Only the first unnamed optional group becomes the extras section, and any other
            // unnamed groups are not used. With no unnamed group the product has no extras.
            var groupModel = product.OptionalIngredientsGroups?.FirstOrDefault(ingredientGroupModel =>
                string.IsNullOrEmpty(ingredientGroupModel.DisplayName));

            return groupModel == null ? null : CreateExtra(groupModel);
        }

        private IEnumerable<NorratecProductSizingOption> CreateSizingOptions(ProductRecipeModel menuItemProduct,
            IEnumerable<ProductRecipeModel> productSizingsList)
        {
            // Pairs each recipe variant with the size option that has the same ProductId in the
            // default recipe's ProductSizeOptions, or with null when none matches.
            // ProductSizeOptions must not be null here.
            return productSizingsList.Select(productSizing =>
                    CreateSizingOption(productSizing, menuItemProduct.ProductSizeOptions.FirstOrDefault(sizingOption => sizingOption.ProductId == productSizing.ProductId)))
                .ToReadOnlyList();
        }

        /// <summary>
        /// A product with no sections, or only optional ones, is always submittable.
        /// </summary>
        private bool EnsureIsSubmittable() => Sections.All(section => !section.IsRequired || section.SelectedIngredients.Count > 0);

        private decimal RecalculateUsingPriceChangeValue(decimal toRecalculate) =>
            toRecalculate.RecalculateUsingPriceChangeValue(PriceChangeMode, PriceChangeValue);

        /// <summary>
        /// Sets the extra price of every ingredient option to zero, in the default recipe and in
        /// every variant. This changes the recipe objects in place, so every holder of them sees
        /// the change.
        /// </summary>
        private static void SetAllIngredientsFree(ProductRecipeModel defaultProductSizing, IReadOnlyList<ProductRecipeModel> originalProductSizings)
        {
            SetAllIngredientsFree(defaultProductSizing);

            foreach (var productRecipeModel in originalProductSizings)
            {
                SetAllIngredientsFree(productRecipeModel);
            }
        }

        private static void SetAllIngredientsFree(ProductRecipeModel productRecipeModel)
        {
            // DefaultIngredients and OptionalIngredientsGroups are read without null checks here,
            // so both must be present.
            foreach (var defaultIngredientOption in productRecipeModel.DefaultIngredients
                .SelectMany(defaultIngredient => defaultIngredient.Options))
            {
                defaultIngredientOption.ExtraPrice = 0;
            }

            foreach (var optionalIngredientOption in productRecipeModel.OptionalIngredientsGroups
                .SelectMany(optionalIngredient => optionalIngredient.Options))
            {
                optionalIngredientOption.ExtraPrice = 0;
            }
        }
    }
}
