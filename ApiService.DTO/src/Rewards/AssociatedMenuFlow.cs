/*
 * Wraps a single menu flow id linked to a reward.
 */
namespace ApiService.DTO.Rewards;

public class AssociatedMenuFlow
{
    public int MenuFlowId { get; set; }
}
