using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models.Product
{
    /// <summary>
    /// Model representing a single extra ingredient within a product.
    /// </summary>
    public abstract class NorratecProductExtraIngredient : NotifyPropertyChanged
    {
        /// <summary>
        /// Starts at zero; neither constructor from the DTO sets it, so a new extra is never
        /// pre-selected.
        /// </summary>
        private int _quantity;

        protected NorratecProductExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient)
        {
            Plu = ingredient.IngredientPlu;
            Name = ingredient.IngredientName;
            ExtraPrice = ingredient.ExtraPrice;
            AvailabilityState = ingredient.ExclusionState;
        }

        protected NorratecProductExtraIngredient(NorratecProductExtraIngredient ingredient)
        {
            Plu = ingredient.Plu;
            Name = ingredient.Name;
            ExtraPrice = ingredient.ExtraPrice;
            AvailabilityState = ingredient.AvailabilityState;
            // Goes through the setter, so a negative source value could not be copied, though the
            // setter never lets one be stored.
            Quantity = ingredient.Quantity;
        }

        /// <summary>
        /// Plu of the ingredient.
        /// </summary>
        public long Plu { get; }

        /// <summary>
        /// Name of the ingredient.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Extra price of the ingredient.
        /// </summary>
        public decimal? ExtraPrice { get; }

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
                // Negative values are ignored instead of thrown, so decrement loops can run past
                // zero without throwing.
                if (value < 0)
                    return;

                // SetProperty raises change notification only when the value actually differs.
                SetProperty(ref _quantity, value);
            }
        }

        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <returns>Copied object.</returns>
        public abstract NorratecProductExtraIngredient Copy();
    }
}
