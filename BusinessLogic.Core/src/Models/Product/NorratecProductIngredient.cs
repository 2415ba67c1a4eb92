/*
 * Wraps one recipe ingredient option, taken from either a default-ingredient list or an optional
 * ingredient group, or copied from another instance. It keeps fixed descriptive values plus a
 * mutable quantity that raises change notifications through the base class. Only the default-list
 * constructor sets a starting quantity. Reset recomputes that same starting value, so the
 * ingredient can be returned to it later.
 */
using System;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models.Product
{
    /// <summary>
    /// Defines single product ingredient.
    /// </summary>
    public abstract class NorratecProductIngredient : NotifyPropertyChanged
    {
        /// <summary>
        /// Only one of these two source options is set, depending on which constructor ran; the
        /// other stays null. The copy constructor carries both over unchanged for subclasses.
        /// </summary>
        protected readonly ProductRecipeDefaultIngredientOptionModel _cleanDefaultProductIngredientOption;
        protected readonly ProductRecipeOptionalIngredientGroupOptionModel _cleanOptionalProductIngredientOption;
        private int _quantity;

        protected NorratecProductIngredient(ProductRecipeDefaultIngredientOptionModel ingredient)
        {
            _cleanDefaultProductIngredientOption = ingredient;
            Plu = ingredient.IngredientPlu;
            IngredientProductId = ingredient.IngredientProductId;
            Name = ingredient.IngredientName;
            IsDefault = ingredient.IsDefault;
            Price = ingredient.ExtraPrice;
            // A missing kilojoule value becomes 0, and the cast drops any fraction, so 12.7
            // becomes 12.
            Kilojoules = (int)(ingredient.Kilojoules ?? 0);
            AvailabilityState = ingredient.ExclusionState;

            // Must run after IsDefault and AvailabilityState are assigned, because it reads both
            // to choose the starting quantity.
            UpdateDefaultQuantity();
        }

        /// <summary>
        /// IsDefault, Kilojoules and Quantity are left at false, 0 and 0 here, so Reset later
        /// always sets the quantity back to 0.
        /// </summary>
        protected NorratecProductIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient)
        {
            _cleanOptionalProductIngredientOption = ingredient;
            Plu = ingredient.IngredientPlu;
            IngredientProductId = ingredient.IngredientProductId;
            Name = ingredient.IngredientName;
            Price = ingredient.ExtraPrice;
            AvailabilityState = ingredient.ExclusionState;
        }

        protected NorratecProductIngredient(NorratecProductIngredient ingredient)
        {
            _cleanDefaultProductIngredientOption = ingredient._cleanDefaultProductIngredientOption;
            _cleanOptionalProductIngredientOption = ingredient._cleanOptionalProductIngredientOption;
            Plu = ingredient.Plu;
            IngredientProductId = ingredient.IngredientProductId;
            Name = ingredient.Name;
            IsDefault = ingredient.IsDefault;
            Price = ingredient.Price;
            Kilojoules = ingredient.Kilojoules;
            Price = ingredient.Price;
            // Goes through the Quantity setter, so the copy keeps the source's current selection
            // rather than its default.
            Quantity = ingredient.Quantity;
            AvailabilityState = ingredient.AvailabilityState;
        }

        /// <summary>
        /// Plu of the ingredient.
        /// </summary>
        public long Plu { get; }

        /// <summary>
        /// Product id of the ingredient.
        /// </summary>
        public long IngredientProductId { get; }

        /// <summary>
        /// Name of the ingredient.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Boolean indicating if ingredient is a default one.
        /// </summary>
        public bool IsDefault { get; }

        /// <summary>
        /// Price of the ingredient.
        /// </summary>
        public decimal? Price { get; }

        /// <summary>
        /// Kilojoule value of ingredient.
        /// </summary>
        public int Kilojoules { get; }

        /// <summary>
        /// Availability state of the ingredient.
        /// </summary>
        public ProductExclusionState AvailabilityState { get; }

        /// <summary>
        /// Quantity of the ingredient.
        /// </summary>
        public int Quantity
        {
            get => _quantity;
            set
            {
                // Negative values are ignored and the old quantity stays, so setting -1 on an
                // ingredient at 0 leaves it at 0.
                if (value < 0)
                    return;

                SetProperty(ref _quantity, value);
            }
        }

        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <returns>Copied object.</returns>
        public abstract NorratecProductIngredient Copy();

        public void Reset() => UpdateDefaultQuantity();

        /// <summary>
        /// Selected with quantity 1 only when the ingredient is a default and available; a default
        /// ingredient that is not available starts at 0.
        /// </summary>
        private void UpdateDefaultQuantity() => Quantity = IsDefault && AvailabilityState == ProductExclusionState.Available ? 1 : 0;
    }
}
