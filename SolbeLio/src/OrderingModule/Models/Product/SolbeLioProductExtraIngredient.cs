/*
 * An optional extra ingredient with its ingredient product id and an image, exposed through
 * ISolbeLioIngredient. Copy builds a new instance through a private constructor that keeps the id,
 * the image and the quantity chosen so far.
 */
using BusinessLogic.Core.Models.Product;
using NORRATEC.Mvvm.Models;
using ApiService.DTO.Product;
using SolbeLio.OrderingModule.Models.Interfaces;

namespace SolbeLio.OrderingModule.Models.Product
{
    public class SolbeLioProductExtraIngredient : NorratecProductExtraIngredient, ISolbeLioIngredient
    {
        public long IngredientProductId { get; }
        public NorratecImageSource Image { get; }
        /// <summary>
        /// These members use new, so they hide the base members. Code that holds the object as the
        /// base type still sees the base Price and Kilojoules, not ExtraPrice or 0.
        /// </summary>
        public new decimal? Price => ExtraPrice;

        public new int Kilojoules => 0;

        public SolbeLioProductExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient, NorratecImageSource? image = null) : base(ingredient)
        {
            IngredientProductId = ingredient.IngredientProductId;
            // When no image is given, an empty image source is used, so Image is never null after
            // this constructor.
            Image = image ?? new NorratecImageSource();
        }

        private SolbeLioProductExtraIngredient(SolbeLioProductExtraIngredient ingredient, NorratecImageSource? image = null) : base(ingredient)
        {
            IngredientProductId = ingredient.IngredientProductId;
            Image = image!;
            // The quantity is set after the base constructor, so a copy keeps the count the user
            // picked.
            Quantity = ingredient.Quantity;
        }

        public override NorratecProductExtraIngredient Copy()
        {
            return new SolbeLioProductExtraIngredient(this, Image);
        }

        #region ISolbeLioIngredient

        /// <summary>
        /// These explicit interface members map the interface straight to the base Quantity and
        /// Name.
        /// </summary>
        int ISolbeLioIngredient.Quantity => Quantity;

        string ISolbeLioIngredient.Name => Name;

        #endregion
    }
}
