/*
 * Groups a product's ingredients into one selectable section. A section is built from a
 * default-ingredient group, where exactly one option may be chosen, or from an optional group with
 * its own limit, or it is deep-copied from another section. Each public mutator first checks that
 * the ingredient belongs to the section, then changes quantities, then calls RefreshProperties.
 * That call recomputes the derived values: the selected list, total price, availability flag,
 * quantity sum and the can-add flag. These derived values are only current after a change made
 * through the section; setting an ingredient's Quantity directly leaves them stale until the next
 * refresh. Subclasses supply concrete ingredients through CreateIngredient and may extend the
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using BusinessLogic.Core.Enums;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product
{
    /// <summary>
    /// Provides funcionality for the norratec product section.
    /// </summary>
    public abstract class NorratecProductSection : NotifyPropertyChanged
    {
        private bool _areAllSelectedIngredientsAvailable;
        private IReadOnlyList<NorratecProductIngredient> _selectedIngredients;
        private decimal _totalPrice;
        private bool _canAddMoreIngredients;
        private int _selectedIngredientsQuantity;

        /// <summary>
        /// Default groups get a fixed MaxCount of 1, so increasing or toggling an ingredient
        /// selects it and clears the others.
        /// </summary>
        protected NorratecProductSection(ProductRecipeDefaultIngredientModel ingredientsGroup)
        {
            SectionType = NorratecProductSectionType.Default;
            IsRequired = ingredientsGroup.IsRequired;
            Title = ingredientsGroup.DisplayName;
            MaxCount = 1;

            // Missing options give an empty list. The CreateIngredient overload is chosen by
            // option type, so these ingredients start at their default quantities.
            Ingredients = ingredientsGroup.Options?.Select(CreateIngredient).ToReadOnlyList() ?? new List<NorratecProductIngredient>().AsReadOnly();

            // The constructors call the private refresh rather than the virtual one, so a subclass
            // override never runs before that subclass's constructor has finished.
            InternalRefreshProperties();
        }

        protected NorratecProductSection(ProductRecipeOptionalIngredientGroupModel ingredientsGroup)
        {
            SectionType = NorratecProductSectionType.Optional;
            Title = ingredientsGroup.DisplayName;
            // A limit of 0 or less becomes null, which means unlimited; a limit of 3 stays 3.
            MaxCount = ingredientsGroup.MaxCount > 0 ? ingredientsGroup.MaxCount : null;
            Ingredients = ingredientsGroup.Options?.Select(CreateIngredient).ToReadOnlyList() ?? new List<NorratecProductIngredient>().AsReadOnly();

            InternalRefreshProperties();
        }

        protected NorratecProductSection(NorratecProductSection section)
        {
            SectionType = section.SectionType;
            IsRequired = section.IsRequired;
            // Each ingredient is copied, so quantity changes on the copy do not affect the
            // original section.
            Ingredients = section.Ingredients.Select(ingredient => ingredient.Copy()).ToReadOnlyList();
            Title = section.Title;
            MaxCount = section.MaxCount;
            IsRequired = section.IsRequired;

            InternalRefreshProperties();
        }

        /// <summary>
        /// SectionType of the section.
        /// </summary>
        public NorratecProductSectionType SectionType { get; }

        /// <summary>
        /// List of all ingredients.
        /// </summary>
        public IReadOnlyList<NorratecProductIngredient> Ingredients { get; }

        /// <summary>
        /// Section Title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Maximum count of ingredients which can be selected.
        /// </summary>
        public int? MaxCount { get; }

        /// <summary>
        /// Boolean indicating if selecting ingredients is required.
        /// </summary>
        public bool IsRequired { get; }

        public bool AreAllSelectedIngredientsAvailable
        {
            get => _areAllSelectedIngredientsAvailable;
            private set => SetProperty(ref _areAllSelectedIngredientsAvailable, value);
        }

        /// <summary>
        /// List of selected ingredients.
        /// </summary>
        public IReadOnlyList<NorratecProductIngredient> SelectedIngredients
        {
            get => _selectedIngredients;
            private set => SetProperty(ref _selectedIngredients, value);
        }

        /// <summary>
        /// Total price of all selected ingredients.
        /// </summary>
        public decimal TotalPrice
        {
            get => _totalPrice;
            private set => SetProperty(ref _totalPrice, value);
        }

        public bool CanAddMoreIngredients
        {
            get => _canAddMoreIngredients;
            private set => SetProperty(ref _canAddMoreIngredients, value);
        }

        public int SelectedIngredientsQuantity
        {
            get => _selectedIngredientsQuantity;
            private set => SetProperty(ref _selectedIngredientsQuantity, value);
        }

        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <returns>Copied object.</returns>
        public abstract NorratecProductSection Copy();

        /// <summary>
        /// Resets all ingredients of section.
        /// </summary>
        public virtual void Reset()
        {
            // Default-group ingredients go back to their starting selection, and optional-group
            // ingredients go back to 0.
            foreach (var ingredient in Ingredients)
                ingredient.Reset();

            RefreshProperties();
        }

        /// <summary>
        /// Increases quantity of the ingredient.
        /// </summary>
        ///
        /// <param name="ingredient">The ingredient to increase the quantity of.</param>
        /// <param name="quantity">Quantity to increase.</param>
        /// <exception cref="ArgumentException">Section does not contain given ingredient.</exception>
        public void IncreaseIngredientQuantity(NorratecProductIngredient ingredient, int quantity = 1)
        {
            if (quantity < 1) throw new ArgumentException("quantity cannot be less than 1");
            if (!Ingredients.Contains(ingredient)) throw new ArgumentException("Section does not contain given ingredient");

            // In single-select mode the quantity argument is ignored, and the ingredient simply
            // becomes the only one selected.
            if (MaxCount == 1)
                IncreaseSingleSelectIngredient(ingredient);
            else
                IncreaseMultiSelectIngredient(ingredient, quantity);

            RefreshProperties();
        }

        /// <summary>
        /// Decrements quantity of given ingredient.
        /// </summary>
        /// <param name="ingredient">The ingredient to decrease the quantity of.</param>
        /// <exception cref="ArgumentException">Section does not contain given ingredient.</exception>
        public void DecreaseIngredientQuantity(NorratecProductIngredient ingredient)
        {
            if (!Ingredients.Contains(ingredient)) throw new ArgumentException("Section does not contain given ingredient");

            // An ingredient already at zero causes no change and no refresh.
            if (ingredient.Quantity == 0)
                return;

            ingredient.Quantity--;
            RefreshProperties();
        }

        /// <summary>
        /// Attempts to toggle given ingredient. Quantity is set to 0 when it was in selected state.
        /// </summary>
        ///
        /// <param name="ingredient">Ingredient to be toggled.</param>
        /// <exception cref="ArgumentException">Section does not contain given ingredient.</exception>
        public void ToggleIngredient(NorratecProductIngredient ingredient)
        {
            if (!Ingredients.Contains(ingredient)) throw new ArgumentException("Section does not contain given ingredient");

            // A selected ingredient is cleared completely, so quantity 3 drops to 0. An unselected
            // one gains one unit if the limit allows it, or becomes the only selection when
            // MaxCount is 1.
            if (ingredient.Quantity > 0)
                ingredient.Quantity = 0;
            else if (MaxCount == null || MaxCount > 1)
                IncreaseMultiSelectIngredient(ingredient);
            else
                IncreaseSingleSelectIngredient(ingredient);

            RefreshProperties();
        }

        protected virtual void RefreshProperties() => InternalRefreshProperties();

        protected abstract NorratecProductIngredient CreateIngredient(ProductRecipeDefaultIngredientOptionModel option);

        protected abstract NorratecProductIngredient CreateIngredient(ProductRecipeOptionalIngredientGroupOptionModel option);

        private void InternalRefreshProperties()
        {
            // A new list is built on every refresh, so bindings receive a fresh reference.
            SelectedIngredients = Ingredients.Where(ingredient => ingredient.Quantity > 0).ToReadOnlyList();

            // An ingredient without a price counts as free, so 1 × 2.00 plus 2 of an unpriced
            // ingredient gives 2.00.
            TotalPrice = SelectedIngredients.Where(ingredient => ingredient.Quantity > 0)
                .Sum(ingredient => ingredient.Quantity * ingredient.Price.GetValueOrDefault());

            // This is true when nothing is selected, because All over an empty sequence returns
            // true.
            AreAllSelectedIngredientsAvailable = Ingredients.Where(ingredient => ingredient.Quantity > 0)
                .All(ingredient => ingredient.AvailabilityState == ProductExclusionState.Available);

            SelectedIngredientsQuantity = SelectedIngredients.Sum(ingredient => ingredient.Quantity);
            // With MaxCount 3 and selected quantities of 2 and 1, the sum is 3, so no more
            // ingredients can be added.
            CanAddMoreIngredients = MaxCount == null || MaxCount > SelectedIngredientsQuantity;
        }

        /// <summary>
        /// An ingredient already at 1 is left alone. Otherwise the tapped ingredient is set to 1
        /// and every other ingredient to 0; for example, if A is at 1 and B is tapped, A becomes 0
        /// and B becomes 1.
        /// </summary>
        private void IncreaseSingleSelectIngredient(NorratecProductIngredient ingredient)
        {
            if (ingredient.Quantity == 1)
                return;

            foreach (var sectionIngredient in Ingredients)
                sectionIngredient.Quantity = sectionIngredient == ingredient ? 1 : 0;
        }

        private void IncreaseMultiSelectIngredient(NorratecProductIngredient ingredient, int quantity = 1)
        {
            // Uses the sum from the last refresh, and the increase is all or nothing. With
            // MaxCount 5, 4 already selected and a quantity of 2, nothing changes. A null MaxCount
            // makes the comparison false, so there is no limit.
            if (MaxCount > 0 && SelectedIngredientsQuantity + quantity > MaxCount)
                return;

            ingredient.Quantity += quantity;
        }
    }
}
