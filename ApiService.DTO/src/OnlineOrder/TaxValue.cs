/*
 * Struct holding a tax id, its decimal value, and whether that value is inclusive.
 */
namespace ApiService.DTO.OnlineOrder;

public struct TaxValue
{
    public int TaxID { get; set; }
    public decimal Value { get; set; }
    public bool IsInclusive { get; set; }
}
