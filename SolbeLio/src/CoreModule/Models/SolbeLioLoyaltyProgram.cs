/*
 * Read-only loyalty program for display, holding the member's current count toward a purchase
 * quantity along with name, message, type, order and image. One constructor maps a fresh business
 * model and the other restores a cached copy. Only the cached path supplies an image URL.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Cache;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioLoyaltyProgram
    {
        public long Id { get; }
        public int CurrentCount { get; }
        public int PurchaseQuantity { get; }
        public string ProgramName { get; }
        public string Message { get; }
        public LoyaltyProgramType ProgramType { get; }
        public short? DisplayOrder { get; }
        public NorratecImageSource Image { get; }

        public SolbeLioLoyaltyProgram(LoyaltyProgramBusinessModel loyaltyProgramBusinessModel)
        {
            Id = loyaltyProgramBusinessModel.Id;
            // The business model's CurrentProductCount becomes CurrentCount here, matching the
            // cached field of that name.
            CurrentCount = loyaltyProgramBusinessModel.CurrentProductCount;
            PurchaseQuantity = loyaltyProgramBusinessModel.PurchaseQuantity;
            ProgramName = loyaltyProgramBusinessModel.ProgramName;
            // Takes the text of the first app message; the result is null when the message list is
            // null or empty, or when its first entry is null.
            Message = loyaltyProgramBusinessModel.LoyaltyProgramAppMessages?.FirstOrDefault()?.Message;
            ProgramType = loyaltyProgramBusinessModel.ProgramType;
            DisplayOrder = loyaltyProgramBusinessModel.DisplayOrder;
            // On this path the image starts empty, unlike the cache path, which loads ImageUrl.
            Image = new NorratecImageSource();
        }

        public SolbeLioLoyaltyProgram(CacheableSolbeLioLoyaltyProgram cacheableSolbeLioLoyaltyProgram)
        {
            Id = cacheableSolbeLioLoyaltyProgram.Id;
            CurrentCount = cacheableSolbeLioLoyaltyProgram.CurrentCount;
            PurchaseQuantity = cacheableSolbeLioLoyaltyProgram.PurchaseQuantity;
            ProgramName = cacheableSolbeLioLoyaltyProgram.ProgramName;
            Message = cacheableSolbeLioLoyaltyProgram.Message;
            ProgramType = cacheableSolbeLioLoyaltyProgram.ProgramType;
            DisplayOrder = cacheableSolbeLioLoyaltyProgram.DisplayOrder;
            Image = new NorratecImageSource(cacheableSolbeLioLoyaltyProgram.ImageUrl);
        }
    }
}
