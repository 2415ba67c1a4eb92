/*
 * Links a loyalty program to a loyalty app with a program type and an optional short DisplayOrder.
 * It also holds the program's app messages, a list that is null unless set.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyProgramAppAssignmentModel
    {
        public long Id { get; set; }
        public int LoyaltyAppId { get; set; }
        public long LoyaltyProgramId { get; set; }
        public LoyaltyProgramType Type { get; set; }
        public short? DisplayOrder { get; set; }
        public IEnumerable<LoyaltyProgramAppMessageModel> LoyaltyProgramAppMessages { get; set; }
    }
}
