/*
 * Groups an item's ingredient edits into four sequences. OnlineOrderItemModel and
 * OnlineOrderMenuFlowItem each hold one, and any sequence that is not set is null.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientsChanges
    {
        public IEnumerable<OnlineOrderItemIngredientModification> IngredientsModified { get; set; }
        public IEnumerable<OnlineOrderItemIngredientRemoval> IngredientsRemoved { get; set; }
        public IEnumerable<OnlineOrderItemIngredientAddition> IngredientsAdded { get; set; }
        public IEnumerable<OnlineOrderItemIngredientSwap> IngredientsSwapped { get; set; }
    }
}
