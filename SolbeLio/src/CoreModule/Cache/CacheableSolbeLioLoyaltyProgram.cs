/*
 * Cached loyalty program. The constructor copies the counts, name, message, type and display order
 * of a SolbeLioLoyaltyProgram and reduces its image to a URL string.
 */
using ApiService.DTO.Enums;
using System;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioLoyaltyProgram : CacheableItem
    {
        public long Id { get; set; }

        public int CurrentCount { get; set; }

        public int PurchaseQuantity { get; set; }

        public string ProgramName { get; set; }

        public string Message { get; set; }

        public LoyaltyProgramType ProgramType { get; set; }

        /// <summary>
        /// Nullable, so a program without a display order keeps null rather than zero.
        /// </summary>
        public short? DisplayOrder { get; set; }

        /// <summary>
        /// Null when the program has no image or the image has no URL, since both steps use
        /// null-conditional access.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableSolbeLioLoyaltyProgram()
        {
        }

        public CacheableSolbeLioLoyaltyProgram(SolbeLioLoyaltyProgram loyaltyProgram)
        {
            Id = loyaltyProgram.Id;
            CurrentCount = loyaltyProgram.CurrentCount;
            PurchaseQuantity = loyaltyProgram.PurchaseQuantity;
            ProgramName = loyaltyProgram.ProgramName;
            Message = loyaltyProgram.Message;
            ProgramType = loyaltyProgram.ProgramType;
            DisplayOrder = loyaltyProgram.DisplayOrder;
            ImageUrl = loyaltyProgram.Image?.Url?.ToString();
        }
    }
}
