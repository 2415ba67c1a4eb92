/*
 * Product reward that sits in the cart as a menu flow reward, with a quantity that starts at 1 and
 * is never marked as a favourite. Neither constructor sets Product, so it is assigned afterwards.
 * Its setter also copies the product's preparation time, keeping PreparationTimeMinutes in line
 * with the current product.
 */
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Models.Rewards
{
    public class NorratecProductReward : NorratecRewardBase, INorratecCartItem
    {
        public NorratecCartItemType Type { get; } = NorratecCartItemType.MenuFlowReward;
        public long Plu { get; }
        public long ProductId { get; }
        public int Quantity { get; set; } = 1;
        /// <summary>
        /// No code here assigns this, so it stays 0 unless a derived class overrides it.
        /// </summary>
        public virtual decimal TotalPrice { get; }
        public bool IsFavorite => false;
        public int? PreparationTimeMinutes { get; private set; }
        private NorratecProduct _product;
        public NorratecProduct Product
        {
            get => _product;
            set
            {
                SetProperty(ref _product, value);
                // Assigning null also clears the preparation time rather than keeping the previous
                // product's value.
                PreparationTimeMinutes = value?.PreparationTimeMinutes;
            }
        }

        public NorratecProductReward(MemberProductRewardModel memberProductRewardModel) : base(memberProductRewardModel)
        {
            Plu = memberProductRewardModel.Plu;
            ProductId = memberProductRewardModel.ProductId;
        }

        public NorratecProductReward(CacheableNorratecProductReward cacheableNorratecProductReward) : base(cacheableNorratecProductReward)
        {
            Plu = cacheableNorratecProductReward.Plu;
            ProductId = cacheableNorratecProductReward.ProductId;
        }
    }
}
