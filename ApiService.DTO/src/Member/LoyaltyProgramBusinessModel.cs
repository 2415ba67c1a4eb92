/*
 * Struct describing one loyalty program: its type, name, purchase and issue quantities, validity
 * days, optional date range and display order, the linked product, and its app messages. As a
 * struct it is copied on assignment, but LoyaltyProgramAppMessages holds a reference, so copies
 * share that one collection.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;

namespace ApiService.DTO.Member;

public struct LoyaltyProgramBusinessModel
{
    public long Id { get; set; }
    public LoyaltyProgramType ProgramType { get; set; }
    public int CurrentProductCount { get; set; }
    public string? ProgramName { get; set; }
    public int DaysValid { get; set; }
    public int PurchaseQuantity { get; set; }
    public int PurchaseQuantityToIssue { get; set; }
    public short? DisplayOrder { get; set; }
    public long ProductId { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// May be null, so check it before enumerating.
    /// </summary>
    public IEnumerable<LoyaltyProgramAppMessageModel>? LoyaltyProgramAppMessages { get; set; }
    public string? ProductDescription { get; set; }
    public long PLU { get; set; }
}
