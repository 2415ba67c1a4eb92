using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product
{
    /// <summary>
    /// Provides functionality for extra ingredients.
    /// </summary>
    public abstract class NorratecProductExtraSection : NotifyPropertyChanged
    {
        private decimal _totalPrice;
        private bool _canAddMoreIngredients;
        private int _selectedIngredientsCount;
        private bool _areAllSelectedIngredientsAvailable;

        protected NorratecProductExtraSection(ProductRecipeOptionalIngredientGroupModel ingredientGroup)
        {
            // Only options that are currently available are offered, sorted by DisplayIndex; a
            // null option list yields an empty list rather than null.
            Ingredients = ingredientGroup.Options?
                .Where(option => option.ExclusionState == ProductExclusionState.Available)
                .OrderBy(option => option.DisplayIndex)
                .Select(CreateExtraIngredient)
                .ToReadOnlyList()
                ?? new List<NorratecProductExtraIngredient>().AsReadOnly();

            // A MaxCount of zero or below means no limit and is stored as null.
            MaxCount = ingredientGroup.MaxCount > 0 ? ingredientGroup.MaxCount : null;

            // Derived values are computed here so bindings see a consistent state before any
            // interaction.
            InternalRefreshProperties();
        }

        protected NorratecProductExtraSection(NorratecProductExtraSection extras)
        {
            // Each ingredient is copied, so changing quantities on the copy leaves the source
            // section untouched.
            Ingredients = extras.Ingredients.Select(option => option.Copy()).ToReadOnlyList();
            MaxCount = extras.MaxCount;

            // Calls the private refresh directly because a virtual override in a subclass would
            // run before that subclass has finished constructing.
            InternalRefreshProperties();
        }

        /// <summary>
        /// A list of extra ingredients.
        /// </summary>
        public IReadOnlyList<NorratecProductExtraIngredient> Ingredients { get; }

        /// <summary>
        /// Maximum count of extra ingredients which can be selected.
        /// </summary>
        public int? MaxCount { get; }

        public bool CanAddMoreIngredients
        {
            get => _canAddMoreIngredients;
            private set => SetProperty(ref _canAddMoreIngredients, value);
        }

        public int SelectedIngredientsCount
        {
            get => _selectedIngredientsCount;
            private set => SetProperty(ref _selectedIngredientsCount, value);
        }

        public bool AreAllSelectedIngredientsAvailable
        {
            get => _areAllSelectedIngredientsAvailable;
            private set => SetProperty(ref _areAllSelectedIngredientsAvailable, value);
        }

        /// <summary>
        /// Total price of all selected ingredients.
        /// </summary>
        public decimal TotalPrice
        {
            get => _totalPrice;
            private set => SetProperty(ref _totalPrice, value);
        }

        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <returns>Copied object.</returns>
        public abstract NorratecProductExtraSection Copy();

        /// <summary>
        /// Clears all selected extra ingredients.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var ingredient in Ingredients)
                ingredient.Quantity = 0;

            RefreshProperties();
        }

        /// <summary>
        /// Attempts to increase ingredient quantity. Quantity is increased only if maximum quantity has not been reached.
        /// </summary>
        ///
        /// <param name="tappedIngredient">Ingredient to be increment.</param>
        /// <param name="quantity">Quantity to increase</param>
        /// <exception cref="ArgumentException">Section does not contain give ingredient.</exception>
        public void TryIncreaseQuantity(NorratecProductExtraIngredient tappedIngredient, int quantity = 1)
        {
            if (quantity < 1) throw new ArgumentException("quantity cannot be less than 1");
            // Contains uses the list's equality check, so a copy of an ingredient from another
            // section is rejected.
            if (!Ingredients.Contains(tappedIngredient)) throw new ArgumentException("Extras do not contain given ingredient");

            // The whole request is dropped if it would exceed the limit, not clamped; with
            // MaxCount 3 and 2 selected, adding 2 does nothing.
            if (MaxCount > 0 && SelectedIngredientsCount + quantity > MaxCount)
                return;

            tappedIngredient.Quantity += quantity;

            RefreshProperties();
        }

        /// <summary>
        /// Attempts to decrease ingredient quantity. Quantity is decreased only if minimum quantity has not been reached.
        /// </summary>
        /// <param name="tappedIngredient">Ingredient to be decremented.</param>
        ///
        /// <exception cref="ArgumentException">Section does not contain give ingredient.</exception>
        public void TryDecreaseQuantity(NorratecProductExtraIngredient tappedIngredient)
        {
            if (!Ingredients.Contains(tappedIngredient)) throw new ArgumentException("Extras do not contain given ingredient");

            // Already zero means there is nothing to remove, so no refresh is triggered.
            if (tappedIngredient.Quantity <= 0)
                return;

            tappedIngredient.Quantity--;

            RefreshProperties();
        }

        /// <summary>
        /// Subclasses may extend refreshing; every mutation goes through this hook, while
        /// constructors call the private version.
        /// </summary>
        protected virtual void RefreshProperties() => InternalRefreshProperties();

        private void InternalRefreshProperties()
        {
            // Counts total units, not distinct ingredients: one ingredient at quantity 2 counts as
            // 2.
            SelectedIngredientsCount = Ingredients.Sum(ingredient => ingredient.Quantity);
            // A null MaxCount always allows more; comparison with a value uses the summed units.
            CanAddMoreIngredients = MaxCount == null || SelectedIngredientsCount < MaxCount;
            // True when nothing is selected, because All over an empty sequence is true.
            AreAllSelectedIngredientsAvailable = Ingredients.Where(ingredient => ingredient.Quantity > 0).All(ingredient => ingredient.AvailabilityState == ProductExclusionState.Available);
            // A selected extra without ExtraPrice counts as free; for example,
            // 2 × 1.50 plus 1 × 0.80 gives 3.80.
            TotalPrice = Ingredients.Where(ingredient => ingredient.Quantity > 0).Sum(product => product.Quantity * product.ExtraPrice.GetValueOrDefault());
        }

        protected abstract NorratecProductExtraIngredient CreateExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel option);
    }
}
