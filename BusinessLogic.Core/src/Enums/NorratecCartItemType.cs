/*
 * Kinds of cart entry: product, menu flow, or menu-flow reward.
 */
namespace BusinessLogic.Core.Enums
{
    public enum NorratecCartItemType
    {
        Product,
        MenuFlow,
        MenuFlowReward
    }
}
