/*
 * Points payment behaviour; MaxPointsPayment, value 0, is the only member.
 */
namespace ApiService.DTO.Enums
{
    public enum PointsPaymentAppliedBehaviourEnum
    {
        MaxPointsPayment
    }
}
