/*
 * Holds one product loyalty program: its name, an optional StartDate and EndDate, and the product
 * as ProductId, PLU and description. It also has three integer counts, DaysValid, PurchaseQuantity
 * and ProductQauantityToIssue, each zero when unset.
 */
using System;

namespace ApiService.DTO.LoyaltyProductProgram
{
    public class LoyaltyProductProgramModel
    {
        public long Id { get; set; }
        public string ProgramName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public long ProductId { get; set; }
        public int DaysValid { get; set; }
        public int PurchaseQuantity { get; set; }
        public int ProductQauantityToIssue { get; set; }
        public string ProductDescription { get; set; }
        public long PLU { get; set; }
    }
}
