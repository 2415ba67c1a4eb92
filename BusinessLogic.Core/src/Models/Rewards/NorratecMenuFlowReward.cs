/*
 * A reward that grants a menu flow and can also sit in the cart as an INorratecCartItem. The API
 * and cache models supply only MenuFlowId, and the NorratecMenuFlow itself is attached later
 * through the MenuFlow setter. Until that happens, TotalPrice reads zero and
 * PreparationTimeMinutes is null.
 */
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;

namespace BusinessLogic.Core.Models.Rewards;

public class NorratecMenuFlowReward : NorratecRewardBase, INorratecCartItem
{
    private NorratecMenuFlow? _menuFlow;

    public int MenuFlowId { get; }

    public virtual decimal TotalPrice => MenuFlow?.TotalPrice ?? decimal.Zero;

    public bool IsFavorite { get; }

    public NorratecCartItemType Type { get; } = NorratecCartItemType.MenuFlowReward;

    public int? PreparationTimeMinutes { get; private set; }

    /// <summary>
    /// Starts at 1 and is the only cart-facing value that callers can set directly.
    /// </summary>
    public int Quantity { get; set; } = 1;

    public NorratecMenuFlow? MenuFlow
    {
        get => _menuFlow;
        // Goes through SetProperty for change notification and copies the preparation time from
        // the new flow. Assigning null clears PreparationTimeMinutes back to null.
        set
        {
            SetProperty(ref _menuFlow, value);
            PreparationTimeMinutes = value?.PreparationTimeMinutes;
        }
    }

    public NorratecMenuFlowReward(MemberMenuFlowRewardModel memberMenuFlowRewardModel)
        : base(memberMenuFlowRewardModel)
    {
        MenuFlowId = memberMenuFlowRewardModel.MenuFlowId;
    }

    public NorratecMenuFlowReward(CacheableNorratecMenuFlowReward cacheableNorratecMenuFlowReward)
        : base(cacheableNorratecMenuFlowReward)
    {
        MenuFlowId = cacheableNorratecMenuFlowReward.MenuFlowId;
    }
}
