/*
 * Immutable contact-form reason whose constructor copies the Id and Reason text from a loyalty-app
 * DTO, which must be non-null.
 */
using ApiService.DTO.LoyaltyApp;

namespace SolbeLio.CoreModule.Models
{
    public sealed class SolbeLioContactFormReasonModel
    {
        public int Id { get; }

        public string Reason { get; }

        public SolbeLioContactFormReasonModel(LoyaltyAppContactFormReasonModel loyaltyAppContactFormReasonModel)
        {
            Id = loyaltyAppContactFormReasonModel.Id;
            Reason = loyaltyAppContactFormReasonModel.Reason;
        }
    }
}
